/*
 * Hides the selection object at start. When the mouse enters and no panel is open, it shows the
 * object and starts its fade-in; on exit it starts the fade-out.
 */
using System;
using UnityEngine;

[Serializable]
public class itemSelectCircle : MonoBehaviour
{
    public GameObject go_select;

    public virtual void Start ()
    {
        go_select.SetActive(false);
    }

    public virtual void OnMouseEnter ()
    {
        if (enabled)
        {
            if (!@global.b_panelOpen)
            {
                go_select.SetActive(true);
                go_select.BroadcastMessage("StartFadeIn", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void OnMouseExit ()
    {
        go_select.BroadcastMessage("StartFadeOut", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main () {}
}
