/*
 * Handles a click on a placed item in one of three ways: it completes the purchase of a carried
 * icon, picks the item up as the held tool, or puts the held tool back. Start caches the profile
 * and shop components and reads this item's properties, keyed by its parent object's name. The
 * third semicolon-separated field of the items entry becomes the collider prefix that purchases
 * are matched against. Whatever branch runs, the click ends by sending RegisterItem to the shop
 * object and refreshing whichever shop component exists.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class item : MonoBehaviour
{
    private GameObject prof;
    private profile properties;
    private GameObject go_shop;
    private shop_ios sc_shop;
    private shop2 sc_shop2;
    private Item o_item;
    private string[] s_properties;

    public item ()
    {
        o_item = new Item();
    }

    public virtual void Start ()
    {
        prof = GameObject.Find("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
        go_shop = GameObject.Find("Shop");
        sc_shop = (shop_ios)go_shop.GetComponent(typeof(shop_ios));
        // When shop_ios is present, sc_shop2 stays null, so later code null-checks both
        // components.
        if (sc_shop == null)
            sc_shop2 = (shop2)go_shop.GetComponent(typeof(shop2));
        var itemProperty = properties.GetItemProperty(transform.parent.name, "items");
        var strArray = itemProperty.Split(";"[0]);
        s_properties = properties.GetItemProperties(transform.parent.name);
        o_item.SetProperties(s_properties);
        // Index 2 is the prefix that OnMouseDown compares against parent names. An entry with
        // fewer than three fields throws here.
        o_item.s_collider = strArray[2];
    }

    public virtual void OnMouseDown ()
    {
        string str;
        string[] strArray;
        bool b_buyItem = false;
        bool b_shop = false;
        GameObject go;
        IEnumerator enumerator;
        Transform child;
        // While an icon is carried, it is bought only if this item's parent name starts with the
        // icon's collider prefix. The icon is cleared and the cursor reset either way.
        if (properties.o_currentIcon.typeName != string.Empty)
        {
            if (transform.parent.name.StartsWith(properties.o_currentIcon.s_collider))
            {
                if (sc_shop != null)
                    sc_shop.BuyItem(properties.o_currentIcon);
                if (sc_shop2 != null)
                    sc_shop2.BuyItem(properties.o_currentIcon);
                b_buyItem = true;
            }
            mouseCursor.SetCursor("DefaultCursor_icon");
            properties.o_currentIcon.Clear();
        }
        if (sc_shop != null)
            b_shop = sc_shop.b_shop;
        if (sc_shop2 != null)
            b_shop = sc_shop2.b_shop;
        // Tool handling is skipped after a purchase or while the shop is open. When both
        // components exist, b_shop takes shop2's value.
        if (!b_buyItem && !b_shop)
        {
            // Clicking the item type that is already held puts it down. The held item and its name
            // are cleared, this item is shown again, and care animation 0 is sent to the horse.
            if (properties.o_currentItem.typeName == o_item.typeName)
            {
                mouseCursor.SetCursor("DefaultCursor_icon");
                properties.o_currentItem.Clear();
                properties.s_currentItemName = string.Empty;
                renderer.enabled = true;
                if (properties.g_horse != null)
                    properties.g_horse.SendMessage("SetCareingAnim", 0);
            }
            else
            {
                // Picking up a different item re-enables rendering on every child of the object
                // named after the previously held type, before this item is hidden.
                go = GameObject.Find(properties.o_currentItem.typeName);
                if (go != null)
                {
                    enumerator = go.transform.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        child = (Transform)enumerator.Current;
                        child.renderer.enabled = true;
                        UnityRuntimeServices.Update(enumerator, child);
                    }
                }
                str = properties.GetItemProperty(transform.parent.name, "items");
                strArray = str.Split(";"[0]);
                properties.o_currentItem.SetProperties(s_properties);
                properties.o_currentItem.s_collider = strArray[2];
                // The last two characters of the parent name are dropped, so "Groom01" becomes
                // "Groom". A parent name shorter than two characters throws.
                properties.s_currentItemName = transform.parent.name.Substring(0, transform.parent.name.Length - 2);
                renderer.enabled = false;
                // The cursor name is the held item's icon name with "_c" appended.
                mouseCursor.SetCursor(RuntimeServices.op_Addition(properties.o_currentItem.icon, "_c"));
                if (properties.g_horse != null)
                {
                    // The grandparent's name chooses the care animation: Sponge 1, Groomer 2,
                    // Heelbrush 3. Any other name sends nothing.
                    if (transform.parent.parent.name == "Sponge")
                        properties.g_horse.SendMessage("SetCareingAnim", 1);
                    if (transform.parent.parent.name == "Groomer")
                        properties.g_horse.SendMessage("SetCareingAnim", 2);
                    if (transform.parent.parent.name == "Heelbrush")
                        properties.g_horse.SendMessage("SetCareingAnim", 3);
                }
            }
        }
        // Runs on every click, whichever branch was taken above.
        go_shop.SendMessage("RegisterItem", gameObject);
        if (sc_shop != null)
            sc_shop.SetIconOffset(transform.parent.name.Substring(0, transform.parent.name.Length - 2));
        if (sc_shop != null)
            sc_shop.ItemRefresh(transform.parent.name.Substring(0, transform.parent.name.Length - 2));
        if (sc_shop2 != null)
            sc_shop2.SetIconOffset(transform.parent.name.Substring(0, transform.parent.name.Length - 2));
        if (sc_shop2 != null)
            sc_shop2.ItemRefresh(transform.parent.name.Substring(0, transform.parent.name.Length - 2));
    }

    public virtual void Main () {}
}
