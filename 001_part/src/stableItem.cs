/*
 * Handles selecting a stable shop item. Start needs the "profile" and "Shop" objects and looks for
 * an "ItemSelect" highlight under the grandparent. Clicks and focus changes act only while
 * shop_ios.b_shop is true.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class stableItem : MonoBehaviour
{
	private GameObject prof;

	private profile properties;

	private GameObject go_shop;

	private shop_ios sc_shop;

	private GameObject go_select;

	public stableItem()
	{
	}

	public virtual void Start()
	{
		Transform selectTransform = null;
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		go_shop = GameObject.Find("Shop");
		sc_shop = (shop_ios)go_shop.GetComponent(typeof(shop_ios));
		// The highlight is optional; focus methods skip it when absent.
		selectTransform = transform.parent.parent.Find("ItemSelect");
		if (selectTransform != null)
		{
			go_select = selectTransform.gameObject;
		}
	}

	public virtual void OnMouseDown()
	{
		if (sc_shop.b_shop)
		{
			GetFocus();
		}
	}

	public virtual void ItemFocusChanged()
	{
		if (sc_shop.b_shop)
		{
			LostFocus();
		}
	}

	public virtual void GetFocus()
	{
		// GetFocus sends SetSelect false, and LostFocus sends SetSelect true. Receivers are
		// optional.
		gameObject.SendMessage("SetSelect", false, SendMessageOptions.DontRequireReceiver);
		if (go_select != null)
		{
			go_select.SetActive(true);
			go_select.BroadcastMessage("StartFadeIn", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void LostFocus()
	{
		gameObject.SendMessage("SetSelect", true, SendMessageOptions.DontRequireReceiver);
		if (go_select != null)
		{
			go_select.BroadcastMessage("StartFadeOut", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void SetFocus()
	{
		// Records this object as the profile's current item before showing focus, unlike a click.
		properties.go_item = gameObject;
		GetFocus();
	}

	public virtual void Main()
	{
	}
}
