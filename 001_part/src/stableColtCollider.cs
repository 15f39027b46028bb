/*
 * Shows a localized tooltip, keyed by "T_" plus the parent's name, while the mouse hovers during
 * the tutorial, and hides it on exit.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class stableColtCollider : MonoBehaviour
{
	private string s_tooltip;

	public stableColtCollider()
	{
	}

	public virtual void Start()
	{
		string parentName = null;
		parentName = transform.parent.name;
		s_tooltip = dictionary.GetWord(RuntimeServices.op_Addition("T_", parentName), profile.language, 2);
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
		// Hides regardless of tutorial state, so a tooltip shown earlier is cleared.
		mouseCursor.SetTooltip(false, string.Empty);
	}

	public virtual void Main()
	{
	}
}
