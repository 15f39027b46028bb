/*
 * Destroys its GameObject once its non-looping audio has stopped playing.
 */
using System;
using UnityEngine;

[Serializable]
public class soundFX : MonoBehaviour
{
	public soundFX()
	{
	}

	public virtual void Update()
	{
		if (!audio.isPlaying && !audio.loop)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
