/*
 * Handles a click on an item's collider in a box. It refreshes the shop for this item and
 * completes a purchase when a matching icon is carried. Otherwise, for a Feeder or Blotter, it
 * plays an eat or drink animation and, three seconds later, raises the horse's relax value inside
 * the shared horse property string. OnMouseDown is a coroutine, which Unity runs for mouse events,
 * so the wait does not block the frame.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class itemCollider : MonoBehaviour
{
    private GameObject prof;
    private profile properties;
    private GameObject go_shop;
    private shop_ios sc_shop;
    private shop2 sc_shop2;

    public virtual void Start ()
    {
        prof = GameObject.Find("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
        go_shop = GameObject.Find("Shop");
        sc_shop = (shop_ios)go_shop.GetComponent(typeof(shop_ios));
        // Both shop components are looked up here, and either one may be null.
        sc_shop2 = (shop2)go_shop.GetComponent(typeof(shop2));
    }

    public virtual IEnumerator OnMouseDown ()
    {
        int i_box = 0;
        bool b_shop = false;
        if (enabled)
        {
            if (sc_shop != null)
                sc_shop.SetIconOffset(transform.parent.name.Substring(0, transform.parent.name.Length - 2));
            if (sc_shop2 != null)
                sc_shop2.SetIconOffset(transform.parent.name.Substring(0, transform.parent.name.Length - 2));
            // Only shop_ios receives ItemRefresh; shop2 only gets its icon offset set.
            if (sc_shop != null)
                sc_shop.ItemRefresh(transform.parent.name.Substring(0, transform.parent.name.Length - 2));
            if (properties.o_currentIcon.typeName != string.Empty)
            {
                if (transform.parent.name.StartsWith(properties.o_currentIcon.s_collider))
                {
                    if (sc_shop != null)
                        sc_shop.BuyItem(properties.o_currentIcon);
                    if (sc_shop2 != null)
                        sc_shop2.BuyItem(properties.o_currentIcon);
                }
                mouseCursor.SetCursor("DefaultCursor_icon");
                properties.o_currentIcon.Clear();
            }
            else
            {
                if (sc_shop != null)
                    b_shop = sc_shop.b_shop;
                if (sc_shop2 != null)
                    b_shop = sc_shop2.b_shop;
                // Eating or drinking starts only when the selected box's entry begins with
                // "Horse", the shop is closed, no tool is held and a horse object exists.
                if (profile.horsesProperties[properties.boxIdx].StartsWith("Horse") && !b_shop && properties.o_currentItem.typeName == string.Empty && properties.g_horse != null)
                {
                    if (transform.parent.parent.name == "Feeder")
                    {
                        properties.g_horse.SendMessage("SetNextAnim", "IdleEat1");
                        // The box index is captured before the wait, so the bonus goes to the
                        // clicked horse even if the selected box changes during the three seconds.
                        i_box = properties.boxIdx;
                        yield return new WaitForSeconds(3);
                        IncHorseRelax(i_box);
                    }
                    if (transform.parent.parent.name == "Blotter")
                    {
                        properties.g_horse.SendMessage("SetNextAnim", "IdleDrink1");
                        i_box = properties.boxIdx;
                        yield return new WaitForSeconds(3);
                        IncHorseRelax(i_box);
                    }
                }
            }
        }
        yield return null;
    }

    public virtual void IncHorseRelax (int ai_horseIdx)
    {
        var strArray = new UnityScript.Lang.Array();
        int i_relax;
        // b_ready stays false while the entry is rewritten and is set back to true once the new
        // string is stored.
        profile.b_ready = false;
        strArray = (UnityScript.Lang.Array)profile.horsesProperties[ai_horseIdx].Split(","[0]);
        // Field 13 of the comma-separated horse entry holds the relax value.
        var s_relax = (string)strArray[13];
        // Adds 1500000 and caps the result at 10000000. For example, 2000000 becomes 3500000, and
        // 9000000 is capped to 10000000.
        i_relax = UnityBuiltins.parseInt(s_relax) + 1500000;
        i_relax = i_relax <= 10000000 ? i_relax : 10000000;
        strArray[13] = RuntimeServices.op_Addition(string.Empty, i_relax);
        profile.horsesProperties[ai_horseIdx] = strArray.join(",");
        profile.b_ready = true;
    }

    public virtual void Main () {}
}
