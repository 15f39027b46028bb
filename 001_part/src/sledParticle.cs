/*
 * Turns on particle emission for the sled's snow (in winter) or sand children while the sled moves
 * and turns it off when it stops, changing emitters only on transitions.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class sledParticle : MonoBehaviour
{
	private string s_particleName;

	private bool b_emit;

	public sledParticle()
	{
	}

	public virtual void Start()
	{
		if (profile.s_season == "Winter")
		{
			s_particleName = "Snow";
		}
		else
		{
			s_particleName = "Sand";
		}
	}

	public virtual void Update()
	{
		// b_emit tracks the last state set, so children are touched only when speed crosses zero.
		if (pull.f_speed > 0 && !b_emit)
		{
			SetEmit(true);
		}
		if (pull.f_speed == 0 && b_emit)
		{
			SetEmit(false);
		}
	}

	public virtual void SetEmit(bool ab_value)
	{
		b_emit = ab_value;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = (Transform)current;
			// Only children whose names start with the season's prefix are switched.
			if (child.name.StartsWith(s_particleName))
			{
				child.particleEmitter.emit = ab_value;
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
	}

	public virtual void Main()
	{
	}
}
