/*
 * Lets the player pick up a prepared medicine as a cursor item. MedicineReady loads the named
 * item's properties and turns on the particles and the selection circle. While ready, each click
 * toggles holding it, which swaps the cursor and the profile's current icon and stops the
 * particles while the medicine is held. BuyItem ends the ready state and PutDownItem ends holding.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class medicine : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject go_particle;
    private UnityEngine.GameObject prof;
    private profile properties;
    private bool b_ready;
    private bool b_pickUp;
    private Item o_item;
    private itemSelectCircle sc_itemSelectCircle;

    public medicine ()
    {
        // The item object is created once and reused; MedicineReady fills it and BuyItem clears
        // it.
        o_item = new Item();
    }

    public virtual void Start ()
    {
        prof = UnityEngine.GameObject.Find("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
        sc_itemSelectCircle = (itemSelectCircle)gameObject.GetComponent(typeof(itemSelectCircle));
    }

    public virtual void OnMouseDown ()
    {
        if (b_ready)
        {
            b_pickUp = !b_pickUp;
            if (b_pickUp)
            {
                SetParticle(false);
                mouseCursor.SetCursor(o_item.t_texture);
                properties.o_currentIcon.SetProperties(o_item.GetProperties());
                // The medicine's properties go into the profile's current icon while its current
                // item is cleared.
                properties.o_currentItem.Clear();
            }
            else
            {
                SetParticle(true);
                mouseCursor.SetCursor("DefaultCursor_icon");
                properties.o_currentIcon.Clear();
            }
        }
        else if (!b_ready)
        {
            // When the medicine is not ready, a click drops whatever is on the cursor: default
            // cursor, cleared icon and cleared item.
            mouseCursor.SetCursor("DefaultCursor_icon");
            properties.o_currentIcon.Clear();
            properties.o_currentItem.Clear();
        }
    }

    public virtual void ItemFocusChanged ()
    {
        if (b_ready)
        {
            SetParticle(true);
        }
    }

    public virtual void MedicineReady (string as_medicine)
    {
        b_ready = true;
        sc_itemSelectCircle.enabled = true;
        o_item.SetProperties(properties.GetItemProperties(as_medicine));
        // The cursor texture is loaded from Resources as "Icons/" + icon name + "_c".
        o_item.t_texture = (UnityEngine.Texture)UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Icons/", o_item.icon), "_c"));
        o_item.gold = -1;
        SetParticle(true);
    }

    public virtual void BuyItem ()
    {
        b_ready = false;
        sc_itemSelectCircle.enabled = false;
        gameObject.SendMessage("SetItem", string.Empty, UnityEngine.SendMessageOptions.DontRequireReceiver);
        o_item.Clear();
    }

    public virtual void SetParticle (bool ab_value)
    {
        if (ab_value)
        {
            go_particle.particleEmitter.emit = true;
        }
        else
        {
            go_particle.particleEmitter.emit = false;
        }
    }

    public virtual void PutDownItem ()
    {
        if (b_ready)
        {
            b_pickUp = false;
            SetParticle(true);
            mouseCursor.SetCursor("DefaultCursor_icon");
            properties.o_currentIcon.Clear();
        }
    }
}
