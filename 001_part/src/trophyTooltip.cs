/*
 * Looks up a tooltip keyed by "T_" plus the grandparent object's name, shows it on hover only
 * while profile.b_tutorial is set, and hides it on exit.
 */
using System;
using UnityEngine;

[Serializable]
public class trophyTooltip : MonoBehaviour
{
	
	private string s_tooltip;

	public virtual void Start()
	{
		string s_trophy = null;
		s_trophy = this.transform.parent.parent.name;
		s_tooltip = dictionary.GetWord("T_" + s_trophy, profile.language, 2);
	}

	public virtual void OnMouseEnter()
	{
		if (profile.b_tutorial)
		{
			mouseCursor.SetTooltip(true, s_tooltip);
		}
	}

	public virtual void OnMouseExit()
	{
		mouseCursor.SetTooltip(false, string.Empty);
	}
	
}
