/*
 * Starts looping audio silently and raises it by a tenth of the target every 0.1 s, taking about
 * one second. It then re-applies the profile volume once a second.
 */
using System;
using UnityEngine;

[Serializable]
public class soundPlayerLooped : MonoBehaviour
{
	public float f_volume;

	public soundPlayerLooped()
	{
		f_volume = 1f;
	}

	public virtual void Start()
	{
		audio.loop = true;
		audio.volume = 0f;
		audio.Play();
		InvokeRepeating("FadeIn", 0.1f, 0.1f);
	}

	public virtual void FadeIn()
	{
		audio.volume = audio.volume + profile.f_soundVolume * f_volume * 0.1f;
		if (!(audio.volume < profile.f_soundVolume * f_volume))
		{
			CancelInvoke("FadeIn");
			InvokeRepeating("CheckVolume", 1f, 1f);
		}
	}

	public virtual void CheckVolume()
	{
		audio.volume = profile.f_soundVolume * f_volume;
	}

	public virtual void Main()
	{
	}
}
