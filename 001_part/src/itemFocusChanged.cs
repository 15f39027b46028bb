/*
 * Makes the clicked object the profile's focused item when no panel is open or the shop is open.
 * The previously focused object first receives ItemFocusChanged. Clicking the object that already
 * has focus does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class itemFocusChanged : MonoBehaviour
{
    private GameObject prof;
    private profile properties;

    public virtual void Start ()
    {
        prof = GameObject.Find("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
    }

    public virtual void OnMouseDown ()
    {
        if (enabled)
        {
            if (!@global.b_panelOpen || @global.b_shopOpen)
            {
                if (properties.go_item != gameObject)
                {
                    if (properties.go_item != null)
                        properties.go_item.SendMessage("ItemFocusChanged", SendMessageOptions.DontRequireReceiver);
                    properties.go_item = gameObject;
                }
            }
        }
    }

    public virtual void Main () {}
}
