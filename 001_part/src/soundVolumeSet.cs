/*
 * Sets the audio source volume from profile.f_soundVolume once at start.
 */
using System;
using UnityEngine;

[Serializable]
public class soundVolumeSet : MonoBehaviour
{
	public soundVolumeSet()
	{
	}

	public virtual void Start()
	{
		audio.volume = profile.f_soundVolume;
	}

	public virtual void Main()
	{
	}
}
