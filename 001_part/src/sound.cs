/*
 * Plays ambient clips in one of two modes, driven by Update_ every 0.1 s from OnEnable until
 * OnDisable. With f_frequency zero it fades in from silence and replays a random clip whenever
 * playback stops. Otherwise it replays a random clip after a randomised countdown. Volume follows
 * profile.f_soundVolume times f_volume when a "profile" object exists, and f_volume otherwise.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class sound : MonoBehaviour
{
	private float f_counter;

	private bool b_destroy;

	private bool b_fadeIn;

	/// <summary>
	/// Average seconds between replays. Zero selects continuous fade-in mode.
	/// </summary>
	public float f_frequency;

	public AudioClip[] ac_clips;

	public float f_volume;

	private bool b_profile;

	public sound()
	{
		f_volume = 1f;
	}

	public virtual void OnEnable()
	{
		b_destroy = false;
		b_fadeIn = false;
		b_profile = GameObject.Find("profile") != null;
		if (audio.clip == null && ac_clips.Length > 0)
		{
			audio.clip = ac_clips[UnityEngine.Random.Range(0, ac_clips.Length)];
		}
		if (f_frequency == 0)
		{
			audio.volume = 0f;
			audio.Play();
			b_fadeIn = true;
			audio.loop = false;
		}
		if (f_frequency != 0)
		{
			if (b_profile)
			{
				audio.volume = profile.f_soundVolume * f_volume;
			}
			else
			{
				audio.volume = f_volume;
			}
			// The first replay comes sooner than later ones, which use 0.8–1.2 times f_frequency.
			f_counter = UnityEngine.Random.Range(2f, 1.2f * f_frequency);
		}
		InvokeRepeating("Update_", 0.1f, 0.1f);
	}

	public virtual void Update_()
	{
		if (b_fadeIn)
		{
			// At 0.02 per tick, fading to a target of 1 takes 50 ticks, about 5 s.
			audio.volume = audio.volume + 0.02f;
			if (b_profile)
			{
				if (!(audio.volume < profile.f_soundVolume * f_volume))
				{
					b_fadeIn = false;
				}
			}
			else if (!(audio.volume < f_volume))
			{
				b_fadeIn = false;
			}
		}
		if (f_frequency != 0 && !b_destroy)
		{
			f_counter -= 0.1f;
			if (!(f_counter > 0))
			{
				if (ac_clips.Length > 0)
				{
					audio.clip = ac_clips[UnityEngine.Random.Range(0, ac_clips.Length)];
				}
				f_counter = UnityEngine.Random.Range(0.8f * f_frequency, 1.2f * f_frequency);
				audio.Play();
			}
		}
		// After Destroy, replays stop and volume drops 0.05 per tick while playing. The object
		// itself is not removed here.
		if (b_destroy && audio.isPlaying)
		{
			audio.volume = audio.volume - 0.05f;
		}
		if (b_profile)
		{
			// Re-syncs with the profile volume each tick unless fading in or out.
			if (audio.volume != profile.f_soundVolume * f_volume && !b_destroy && !b_fadeIn)
			{
				audio.volume = profile.f_soundVolume * f_volume;
			}
		}
		else if (audio.volume != f_volume && !b_destroy && !b_fadeIn)
		{
			audio.volume = f_volume;
		}
		if (f_frequency == 0 && !audio.isPlaying && !((float)ac_clips.Length <= 0f))
		{
			audio.clip = ac_clips[UnityEngine.Random.Range(0, ac_clips.Length)];
			audio.Play();
		}
	}

	public virtual void Destroy()
	{
		b_destroy = true;
	}

	public virtual void DestroyLoop()
	{
		// Only objects whose name ends in "Loop" are removed.
		if (gameObject.name.EndsWith("Loop"))
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void OnDisable()
	{
		CancelInvoke("Update_");
	}

	public virtual void Main()
	{
	}
}
