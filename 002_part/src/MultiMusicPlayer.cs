/*
 * Keeps one music player alive across the multiplayer scenes and cross-fades between lobby and
 * in-game tracks. Both sources start silent. Playing one track fades it up to f_maxVolume and
 * fades the other down only if it is audible. Each fade adds or subtracts 0.03 every 0.03 s, about
 * one volume unit per second, and cancels itself at its limit. Loading a scene whose name doesn't
 * start with "Multi" destroys the player.
 */
using UnityEngine;

public class MultiMusicPlayer : MonoBehaviour 
{
	internal static MultiMusicPlayer Instance;
	
	public AudioSource as_lobby;
	public AudioSource as_ingame;
	
	public float f_maxVolume;
	
	private void Awake()
	{
		// the level reloads into the room with a second player: the first one plays on
		if (Instance != null) { Destroy(gameObject); return; }
		Instance = this;
		// Scaled once here, so a music volume of 0.5 halves the fade target for this player's
		// lifetime.
		f_maxVolume *= profile.f_musicVolume;

		DontDestroyOnLoad(gameObject);

		as_lobby.volume = 0;
		as_ingame.volume = 0;
	}
	
	private void OnLevelWasLoaded()
	{
		// Unity compares a destroyed object equal to null, so the next Awake can become the new
		// Instance.
		if (!Application.loadedLevelName.StartsWith("Multi")) Destroy(gameObject);
	}

	public void PlayLobbyMusic()
	{
		as_lobby.Play();
		InvokeRepeating("FadeInLobbyMusic", 0.03f, 0.03f);
		if(as_ingame.volume > 0)
		{
			InvokeRepeating("FadeOutIngameMusic", 0.03f, 0.03f);
		}
	}
	
	private void FadeInLobbyMusic()
	{
		as_lobby.volume += 0.03f;
		if(as_lobby.volume >= f_maxVolume)
		{
			CancelInvoke("FadeInLobbyMusic");
		}
	}
	
	private void FadeOutLobbyMusic()
	{
		as_lobby.volume -= 0.03f;
		if(as_lobby.volume <= 0)
		{
			CancelInvoke("FadeOutLobbyMusic");
		}
	}
	
	public void PlayIngameMusic()
	{
		as_ingame.Play();
		InvokeRepeating("FadeInIngameMusic", 0.03f, 0.03f);
		if(as_lobby.volume > 0)
		{
			InvokeRepeating("FadeOutLobbyMusic", 0.03f, 0.03f);
		}
	}
	
	private void FadeInIngameMusic()
	{
		as_ingame.volume += 0.03f;
		if(as_ingame.volume >= f_maxVolume)
		{
			CancelInvoke("FadeInIngameMusic");
		}
	}
	
	private void FadeOutIngameMusic()
	{
		as_ingame.volume -= 0.03f;
		if(as_ingame.volume <= 0)
		{
			CancelInvoke("FadeOutIngameMusic");
		}
	}
}
