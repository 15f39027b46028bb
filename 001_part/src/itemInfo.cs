/*
 * Shows a stats window for an item while the mouse is over it and fades a selection marker in and
 * out. Start chooses the drawing size, loads the item's material by name and sets the window
 * position for the current building. OnMouseEnter builds five description strings from the item's
 * property array, and OnGUI draws them while the default cursor is shown and the shop is closed.
 * SetItem changes which item is described, and SetSelect turns the marker on or off.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class itemInfo : MonoBehaviour
{
    private GameObject prof;
    private profile properties;
    private bool b_showInfo;
    private string[] s_description;
    private string s_item;
    private GameObject go_select;
    private float f_infoX;
    private float f_infoY;
    private float f_offsetY;
    private bool b_select;
    private int i_width;
    private int i_height;

    public itemInfo ()
    {
        // Five strings, matching indices 0 to 4 filled in OnMouseEnter; the whole array is passed
        // to InfoWindow3.
        s_description = new string[] {string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
        s_item = string.Empty;
        b_select = true;
    }

    public virtual void Start ()
    {
        Transform t_select;
        i_width = Screen.width;
        i_height = Screen.height;
        if (@global.b_screenScaleMod)
        {
            i_width = @global.i_modWidth;
            i_height = @global.i_modHeight;
        }
        prof = GameObject.Find("profile");
        if ((prof == null))
        {
            // Without a profile object, the rest of Start is skipped and the component removes
            // itself.
            Destroy(this);
            return;
        }
        properties = (profile)prof.GetComponent(typeof(profile));
        // The named objects keep their own material and get no item name here. FootBone2 objects
        // get their item name on each hover in OnMouseEnter.
        if (name != "Mortar" && !name.EndsWith("FootBone2") && name != "Anvil" && name != "Medicin" && name != "HorseShoe")
        {
            var itemProperty = properties.GetItemProperty(transform.parent.name, "material");
            renderer.material = (Material)Resources.Load(RuntimeServices.op_Addition("Items/Materials/", itemProperty));
            s_item = transform.parent.name;
        }
        // Stable and Blacksmith place the window at 53% and 17% of the size, plus 80 pixels down.
        // Granary uses 4% and 25%. Any other building leaves all three values at 0, so the window
        // sits at the top-left.
        if (profile.currentBuilding == "Stable")
        {
            f_infoX = 0.53f;
            f_infoY = 0.17f;
            f_offsetY = 80;
            // Only in the Stable is a sibling of the parent named ItemSelect used as the marker,
            // and it starts hidden.
            t_select = transform.parent.parent.Find("ItemSelect");
            if (t_select != null)
            {
                go_select = t_select.gameObject;
                go_select.SetActive(false);
            }
        }
        if (profile.currentBuilding == "Granary")
        {
            f_infoX = 0.04f;
            f_infoY = 0.25f;
            f_offsetY = 0;
        }
        if (profile.currentBuilding == "Blacksmith")
        {
            f_infoX = 0.53f;
            f_infoY = 0.17f;
            f_offsetY = 80;
        }
    }

    public virtual void OnGUI ()
    {
        if (b_showInfo)
        {
            if (mouseCursor.s_cursorType != "DefaultCursor_icon")
                return;
            if (@global.b_shopOpen)
                return;
            if (@global.b_screenScaleMod)
                GUIUtility.ScaleAroundPivot(new Vector2(@global.f_screenScale, @global.f_screenScale), new Vector2(0, 0));
            // The 366 by 200 rectangle is in scaled GUI space when scaling is on, because
            // ScaleAroundPivot above affects everything drawn after it.
            guiGlobal.InfoWindow3(new Rect(i_width * f_infoX, i_height * f_infoY + f_offsetY, 366, 200), s_description);
        }
    }

    public virtual void OnMouseEnter ()
    {
        string[] strArray;
        if (name.EndsWith("FootBone2") && profile.currentBuilding == "Blacksmith")
        {
            // On a hoof in the Blacksmith, the described item is the shoe named by field 7 of the
            // selected box's horse entry. It is looked up on every enter.
            strArray = profile.horsesProperties[properties.boxIdx].Split(","[0]);
            s_item = properties.GetHorseItemName(strArray[7], "Shoe");
        }
        if (s_item != string.Empty)
        {
            strArray = properties.GetItemProperties(s_item);
            // For shoes and drugs, field 5 is forced to "0", which leaves s_description[2] empty
            // so no price is shown.
            if (strArray[2].StartsWith("Shoe"))
                strArray[5] = "0";
            if (strArray[2].StartsWith("Drug"))
                strArray[5] = "0";
            s_description[0] = dictionary.GetWord("M_Info", profile.language, 2);
            s_description[1] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Level", profile.language, 2), ": "), strArray[11]);
            s_description[2] = strArray[5] != "0" ? RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Price", profile.language, 2), ": "), strArray[5]) : string.Empty;
            s_description[3] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Strength", profile.language, 2), ": "), strArray[15]), "\n");
            s_description[3] = RuntimeServices.op_Addition(s_description[3], RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Speed", profile.language, 2), ": "), strArray[16]), "\n"));
            s_description[3] = RuntimeServices.op_Addition(s_description[3], RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Stamina", profile.language, 2), ": "), strArray[17]), "\n"));
            // Relax is shown offset by 100 after integer division by 1000. For example, a stored
            // -25000 shows as -25+100 = 75%, and mood at index 23 is handled the same way.
            s_description[3] = RuntimeServices.op_Addition(s_description[3], RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Relax", profile.language, 2), ": "), UnityBuiltins.parseInt(strArray[12]) / 1000 + 100), "%"));
            s_description[4] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Dexterity", profile.language, 2), ": "), strArray[18]), "\n");
            s_description[4] = RuntimeServices.op_Addition(s_description[4], RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Reflex", profile.language, 2), ": "), strArray[19]), "\n"));
            s_description[4] = RuntimeServices.op_Addition(s_description[4], RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Intelligence", profile.language, 2), ": "), strArray[22]), "\n"));
            s_description[4] = RuntimeServices.op_Addition(s_description[4], RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Mood", profile.language, 2), ": "), UnityBuiltins.parseInt(strArray[23]) / 1000 + 100), "%"));
            b_showInfo = true;
        }
        // The marker appears only if Start found one and SetSelect has not turned it off. It still
        // appears when no item name is set.
        if ((go_select != null) && b_select)
        {
            go_select.SetActive(true);
            go_select.BroadcastMessage("StartFadeIn", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnMouseExit ()
    {
        b_showInfo = false;
        if ((go_select != null) && b_select)
            go_select.BroadcastMessage("StartFadeOut", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void SetItem (string as_itemName)
    {
        s_item = as_itemName;
    }

    public virtual void SetSelect (bool ab_value)
    {
        b_select = ab_value;
    }

    public virtual void Main () {}
}
