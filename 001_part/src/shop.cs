/*
 * Runs the shop panel shown inside a building. Start caches the profile, horse selector and
 * tutorial objects, loads the items sold in the current building and, in the Stable, fills free
 * horse boxes with placeholder entries. OnGUI draws the open/close toggle; while the shop is open
 * it lays out item icons on an arc or ring around v_iconOffset, using positions from
 * IconPositions. Clicking an affordable icon copies that item into properties.o_currentIcon and
 * stores its list index in i_itemIdx, which BuyItem later uses to charge money and remove the
 * item. Item lists are rebuilt in the order LoadIcons, ShowIcons, SetIconActiveFlag, and Init and
 * ItemRefresh choose the category from the current building.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[System.Serializable]
public class shop : MonoBehaviour
{
    private GameObject prof;
    private profile properties;
    private GameObject go_horseSelect;
    private horseSelect sc_horseSelect;
    /// <summary>
    /// Every inventory item whose field 4 matches the current building, rebuilt by LoadIcons;
    /// o_shownItems below is the filtered subset that OnGUI actually draws and pages through.
    /// </summary>
    private List<Item> o_items = new List<Item>();
    private List<Item> o_shownItems = new List<Item>();
    /// <summary>
    /// Display mode passed to Refresh: 0 shows colts and draws the "buy colt" toggle, 1 and 2 show
    /// non-colt items of the current category.
    /// </summary>
    private int i_showType;
    /// <summary>
    /// Index into o_shownItems of the icon last picked up; BuyItem removes the entry at this index,
    /// so it must stay in step with o_shownItems.
    /// </summary>
    private int i_itemIdx;
    /// <summary>
    /// Five text slots filled by GetItemDescription and handed whole to the guiGlobal info windows.
    /// </summary>
    private string[] s_description = {string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
    private int i_level;
    private int i_strength;
    private int i_speed;
    private int i_stamina;
    private int i_dexterity;
    private int i_reflex;
    private int i_intelligence;
    private string s_itemType = string.Empty;
    private GameObject go_horseItem;
    /// <summary>
    /// Icon slots relative to v_iconOffset; in paged mode slot 0 is the previous button, slots 1 to
    /// 3 are icons and slot 4 is the next button.
    /// </summary>
    private Vector2[] v_iconPosition;
    private Vector2 v_iconOffset;
    /// <summary>
    /// First item of o_shownItems shown in the paged (non-mixing) layout.
    /// </summary>
    private int i_iconIdx;
    private int i_maxIcon;
    /// <summary>
    /// True for Anvil and Mortar, which show up to nine large icons at once with no paging buttons.
    /// </summary>
    private bool b_mixing;
    public bool b_gui = true;
    private bool b_showIcon;
    private Matrix4x4 tRotation;
    /// <summary>
    /// Set through SetIconPosition; when false, SetIconOffset leaves the offset for Anvil and
    /// Mortar unchanged.
    /// </summary>
    private bool b_manufacturerPosition;
    private string s_tooltip;
    private bool b_tooltip;
    private GameObject go_tutorial;
    private string s_tutorialText;
    private string s_shop;
    private string s_buyColt;
    public GameObject go_manufacturer;
    public bool b_shop;
    public GUISkin skin;
    private int i_width;
    private int i_height;

    /// <summary>
    /// Work in unscaled design size when screen scaling is on, because OnGUI scales every control
    /// around the top-left corner.
    /// </summary>
    public virtual void Start()
    {
        i_width = UnityEngine.Screen.width;
        i_height = UnityEngine.Screen.height;
        if (global.b_screenScaleMod)
        {
            i_width = global.i_modWidth;
            i_height = global.i_modHeight;
        }
        prof = GameObject.Find("profile");
        // Both lookups go by object name, so scenes without "profile" or "HorseSelect" objects
        // fail here with a null reference.
        properties = (profile) prof.GetComponent(typeof(profile));
        go_horseSelect = GameObject.Find("HorseSelect");
        sc_horseSelect = (horseSelect) go_horseSelect.GetComponent(typeof(horseSelect));
        go_tutorial = GameObject.Find("Tutorial");
        LoadIcons();
        // In the Stable the free boxes are padded with placeholders before any GUI is drawn, and
        // only then is the toggle icon shown.
        if (profile.currentBuilding == "Stable")
        {
            MakeEmptyBox(true);
            b_showIcon = true;
        }
        s_tooltip = dictionary.GetWord("T_Shop", profile.language, 2);
        // Two dictionary entries are joined by '*' into the single string sent to
        // InitTutorialPages.
        s_tutorialText = dictionary.GetWord("M_ShopTutorial", profile.language, 2) + "*";
        s_tutorialText = s_tutorialText + dictionary.GetWord("M_ShopTutorial", profile.language, 3);
        s_shop = dictionary.GetWord("M_Shop", profile.language, 2);
        s_buyColt = dictionary.GetWord("M_BuyColt", profile.language, 2);
    }

    /// <summary>
    /// Immediate-mode GUI: runs several times per frame, so the open/close side effects below are
    /// guarded by GUI.changed and run only on the pass where the toggle was actually flipped.
    /// </summary>
    public virtual void OnGUI()
    {
        GameObject go_item = null;
        string s_message = null;
        int i = new int();
        Rect r_icon;
        Texture t_icon = null;
        if (b_gui)
        {
            if (global.b_screenScaleMod)
            {
                GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2((float) 0, (float) 0));
            }
            GUI.skin = skin;
            GUI.depth = 2;
            // i_showType 0 shows the wide "buy colt" toggle, any other value shows the round shop
            // toggle with its caption drawn twice, the yellow copy shifted 2 px, behind the red
            // one.
            if (b_showIcon)
            {
                if (i_showType != 0)
                {
                    b_shop = GUI.Toggle(new Rect((i_width / 2) - 64, 0, 128, 128), b_shop, string.Empty, "toggleShop");
                    GUI.Label(new Rect((i_width / 2) - 98, 2, 200, 128), s_shop, "labelYellow40Center");
                    GUI.Label(new Rect((i_width / 2) - 100, 0, 200, 128), s_shop, "labelRed40Center");
                }
                else
                {
                    b_shop = GUI.Toggle(new Rect((i_width / 2) - 128, 7, 256, 80), b_shop, string.Empty, "toggleBuyColt");
                    GUI.Label(new Rect((i_width / 2) - 128, 40, 256, 50), s_buyColt, "labelYellow40Center");
                }
                global.b_shopOpen = b_shop;
            }
            // Opening path: reinitialise the item list, show the tutorial pages if enabled, and in
            // the Stable drop any held item and focus the lamp category when the selected box
            // holds a real horse.
            if (b_shop && GUI.changed)
            {
                global.b_panelOpen = true;
                profile.PlayAudioClip("Money_1", this.transform.position, profile.f_soundVolume);
                Init();
                if (profile.b_tutorial)
                {
                    go_tutorial.SendMessage("InitTutorialPages", s_tutorialText);
                    mouseCursor.SetTooltip(false, string.Empty);
                    b_tooltip = false;
                }
                if (profile.currentBuilding == "Stable")
                {
                    mouseCursor.SetCursor("DefaultCursor_icon");
                    properties.o_currentItem.Clear();
                    properties.o_currentIcon.Clear();
                    // Default icon centre for the Stable, a quarter of the width across and a
                    // third of the height down; the Colt case below replaces it.
                    v_iconOffset = new Vector2((i_width / 4), (i_height / 3));
                    // Placeholder boxes start with "Empty" (see MakeEmptyBox), so item categories
                    // are opened only for a box that holds a horse.
                    if (profile.horsesProperties[properties.boxIdx].StartsWith("Empty") == false)
                    {
                        ItemRefresh("Lamp");
                        go_item = GameObject.Find("Lamp");
                        go_item.BroadcastMessage("SetFocus");
                    }
                    if (properties.g_horse != null)
                    {
                        properties.g_horse.SendMessage("SetCareingAnim", 0);
                    }
                    mouseCursor.SetTooltip(false, string.Empty);
                    b_tooltip = false;
                }
            }
            // Closing path: releases the panel flag and any held icon, and tells the manufacturer,
            // the focused item and the horse that the shop is closed.
            if (b_shop == false && GUI.changed)
            {
                global.b_panelOpen = false;
                if (profile.b_tutorial)
                {
                    mouseCursor.SetTooltip(false, string.Empty);
                    b_tooltip = false;
                }
                if (profile.currentBuilding == "Stable")
                {
                    mouseCursor.SetCursor("DefaultCursor_icon");
                    properties.o_currentItem.Clear();
                    properties.o_currentIcon.Clear();
                }
                profile.PlayAudioClip("Money_1", this.transform.position, profile.f_soundVolume);
                if (go_manufacturer != null)
                {
                    go_manufacturer.SendMessage("ShopOff", SendMessageOptions.DontRequireReceiver);
                }
                if (properties.go_item != null)
                {
                    properties.go_item.SendMessage("LostFocus", SendMessageOptions.DontRequireReceiver);
                }
                if (properties.g_horse != null)
                {
                    properties.g_horse.SendMessage("SetShop", b_shop);
                }
            }
            // While the shop is closed in tutorial mode, the tooltip is shown on hover over the
            // toggle area; b_tooltip makes each show or hide call happen once per enter or leave
            // instead of on every GUI pass.
            if (b_shop == false && profile.b_tutorial)
            {
                if (new Rect((i_width / 2) - 64, 0, 128, 128).Contains(Event.current.mousePosition) && b_tooltip == false)
                {
                    mouseCursor.SetTooltip(true, s_tooltip);
                    b_tooltip = true;
                }
                if (new Rect((i_width / 2) - 64, 0, 128, 128).Contains(Event.current.mousePosition) == false && b_tooltip)
                {
                    mouseCursor.SetTooltip(false, string.Empty);
                    b_tooltip = false;
                }
            }
            if (b_shop)
            {
                // Picks the layout for the active category; the arguments are radius, start angle,
                // end angle and slot count. For Feeder, (130, 270, 450, 5) steps 45 degrees and
                // gives (0,-130), (92,-92), (130,0), (92,92), (0,130), a half ring opening to the
                // right with the buttons at the top and bottom.
                switch (s_itemType)
                {
                    case "Anvil":
                        v_iconPosition = IconPositions(210, 135, 405, 9);
                        i_maxIcon = 9;
                        b_mixing = true;
                        break;
                    case "Mortar":
                        v_iconPosition = IconPositions(240, 155, 385, 9);
                        i_maxIcon = 9;
                        b_mixing = true;
                        break;
                    case "Feeder":
                        v_iconPosition = IconPositions(130, 270, 450, 5);
                        i_maxIcon = 3;
                        b_mixing = false;
                        break;
                    case "Blotter":
                        v_iconPosition = IconPositions(130, 270, 450, 5);
                        i_maxIcon = 3;
                        b_mixing = false;
                        break;
                    case "Groomer":
                        v_iconPosition = IconPositions(150, 290, 430, 5);
                        i_maxIcon = 3;
                        b_mixing = false;
                        break;
                    case "Heelbrush":
                        v_iconPosition = IconPositions(150, 290, 430, 5);
                        i_maxIcon = 3;
                        b_mixing = false;
                        break;
                    case "Sponge":
                        v_iconPosition = IconPositions(150, 290, 430, 5);
                        i_maxIcon = 3;
                        b_mixing = false;
                        break;
                    case "Lamp":
                        v_iconPosition = IconPositions(130, 270, 450, 5);
                        i_maxIcon = 3;
                        b_mixing = false;
                        break;
                    case "Bucket":
                        v_iconPosition = IconPositions(220, 220, 320, 5);
                        i_maxIcon = 3;
                        b_mixing = false;
                        break;
                    case "Colt":
                        v_iconPosition = IconPositions(350, 230, 310, 5);
                        // Colts are centred on the screen and pushed 400 px down, so the arc from
                        // 230 to 310 degrees lifts them back toward the middle.
                        v_iconOffset = new Vector2((i_width / 2), (i_height / 2) + 400);
                        i_maxIcon = 3;
                        b_mixing = false;
                        break;
                }
                // s_itemType is empty right after Init until a category is chosen, and then
                // nothing is drawn.
                if (s_itemType != string.Empty)
                {
                    if (b_mixing == false)
                    {
                        // The previous button is disabled on the first page; the next button below
                        // is enabled while more than three items remain from i_iconIdx. For
                        // example, with 5 items it is enabled at index 0 and 1 and disabled at 2,
                        // where items 2, 3 and 4 are visible.
                        GUI.enabled = i_iconIdx > 0;
                        if (GUI.Button(new Rect(v_iconPosition[0].x + v_iconOffset.x, v_iconPosition[0].y + v_iconOffset.y, 64, 64), string.Empty, "buttonPrev"))
                        {
                            i_iconIdx--;
                        }
                        GUI.enabled = true;
                    }
                    for (i = 0; i < i_maxIcon; i++)
                    {
                        // Slots past the end of o_shownItems are skipped, so a short list leaves
                        // gaps rather than throwing.
                        if (o_shownItems.Count > i + i_iconIdx)
                        {
                            if (b_mixing)
                            {
                                r_icon = new Rect(v_iconPosition[i].x + v_iconOffset.x, v_iconPosition[i].y + v_iconOffset.y, 128, 128);
                            }
                            else
                            {
                                // Paged icons use slots 1 to 3 because slots 0 and 4 hold the
                                // arrow buttons.
                                r_icon = new Rect(v_iconPosition[i + 1].x + v_iconOffset.x, v_iconPosition[i + 1].y + v_iconOffset.y, 64, 64);
                            }
                            // Shows the glow texture on hover and falls back to the normal texture
                            // when no "_on" icon was loaded.
                            t_icon = r_icon.Contains(Event.current.mousePosition) ? o_shownItems[i + i_iconIdx].t_textureGlow : o_shownItems[i + i_iconIdx].t_texture;
                            if (t_icon == null)
                            {
                                t_icon = o_shownItems[i + i_iconIdx].t_texture;
                            }
                            if (GUI.Button(r_icon, t_icon, "buttonEmpty"))
                            {
                                // b_active is set from current money, so an unaffordable item only
                                // triggers the not-enough-money notice.
                                if (o_shownItems[i + i_iconIdx].b_active)
                                {
                                    // Clicking the icon already held drops it and resets the
                                    // cursor; clicking another one replaces the held icon and
                                    // clears any held item.
                                    if (properties.o_currentIcon.typeName == o_shownItems[i + i_iconIdx].typeName)
                                    {
                                        mouseCursor.SetCursor("DefaultCursor_icon");
                                        properties.o_currentIcon.Clear();
                                        i_itemIdx = 0;
                                    }
                                    else
                                    {
                                        mouseCursor.SetCursor(o_shownItems[i + i_iconIdx].t_texture);
                                        properties.o_currentIcon.SetProperties(o_shownItems[i + i_iconIdx].GetProperties());
                                        properties.o_currentItem.Clear();
                                        i_itemIdx = i + i_iconIdx;
                                    }
                                }
                                else
                                {
                                    s_message = dictionary.GetWord("M_Attention", profile.language, 2) + ";";
                                    s_message += dictionary.GetWord("M_NotEnoughMoney", profile.language, 3);
                                    go_tutorial.SendMessage("InitAttention", s_message);
                                }
                            }
                            // Hover details are shown only in the Stable; colts get the horse info
                            // window with their picture, other items get the stat window.
                            if (profile.currentBuilding == "Stable" && r_icon.Contains(Event.current.mousePosition))
                            {
                                GetItemDescription(o_shownItems[i + i_iconIdx]);
                                if (o_shownItems[i + i_iconIdx].type == "Colt")
                                {
                                    guiGlobal.InfoWindowHorse2(new Rect((i_width / 2) - 183, (i_height / 2) - 230, 366, 230), s_description, o_shownItems[i + i_iconIdx].t_texture);
                                }
                                else
                                {
                                    guiGlobal.InfoWindow3(new Rect(i_width * 0.53f, (i_height * 0.17f) + 80, 366, 200), s_description);
                                }
                            }
                        }
                    }
                    if (b_mixing == false)
                    {
                        GUI.enabled = i_iconIdx < (o_shownItems.Count - 3);
                        if (GUI.Button(new Rect(v_iconPosition[4].x + v_iconOffset.x, v_iconPosition[4].y + v_iconOffset.y, 64, 64), string.Empty, "buttonNext"))
                        {
                            i_iconIdx++;
                        }
                        GUI.enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes the placeholder boxes so they do not stay in profile.horsesProperties after the shop
    /// is disabled.
    /// </summary>
    public virtual void OnDisable()
    {
        MakeEmptyBox(false);
    }

    /// <summary>
    /// Fills s_description for the info window. Colts get level, price and breed text; other items
    /// get stat lines, with the regeneration values shown as a percentage of a 100 base, so a
    /// relaxRegeneration of 25000 shows as 125%.
    /// </summary>
    public virtual void GetItemDescription(Item ao_item)
    {
        if (ao_item.type == "Colt")
        {
            s_description[0] = dictionary.GetWord("M_Info", profile.language, 2);
            s_description[1] = dictionary.GetWord("M_Level", profile.language, 2) + ": " + ao_item.level;
            s_description[2] = dictionary.GetWord("M_Price", profile.language, 2) + ": " + ao_item.gold;
            s_description[3] = dictionary.GetWord(ao_item.superHorseType, profile.language, 3) + "\n";
        }
        else
        {
            s_description[0] = dictionary.GetWord("M_Info", profile.language, 2);
            s_description[1] = dictionary.GetWord("M_Level", profile.language, 2) + ": " + ao_item.level;
            s_description[2] = dictionary.GetWord("M_Price", profile.language, 2) + ": " + ao_item.gold;
            s_description[3] = dictionary.GetWord("M_Strength", profile.language, 2) + ": " + ao_item.strength + "\n";
            s_description[3] = s_description[3] + dictionary.GetWord("M_Speed", profile.language, 2) + ": " + ao_item.speed + "\n";
            s_description[3] = s_description[3] + dictionary.GetWord("M_Stamina", profile.language, 2) + ": " + ao_item.stamina + "\n";
            s_description[3] = s_description[3] + dictionary.GetWord("M_Relax", profile.language, 2) + ": " + (ao_item.relaxRegeneration / 1000 + 100) + "%";
            s_description[4] = dictionary.GetWord("M_Dexterity", profile.language, 2) + ": " + ao_item.dexterity + "\n";
            s_description[4] = s_description[4] + dictionary.GetWord("M_Reflex", profile.language, 2) + ": " + ao_item.reflex + "\n";
            s_description[4] = s_description[4] + dictionary.GetWord("M_Intelligence", profile.language, 2) + ": " + ao_item.intelligence + "\n";
            s_description[4] = s_description[4] + dictionary.GetWord("M_Mood", profile.language, 2) + ": " + (ao_item.moodRegeneration / 1000 + 100) + "%";
        }
    }

    /// <summary>
    /// Inventory is reloaded at once, but icons are rebuilt after Refresh's half-second wait in the
    /// current display mode.
    /// </summary>
    public virtual void RefreshFromTimedItem()
    {
        LoadIcons();
        StartCoroutine(Refresh(i_showType));
    }

    /// <summary>
    /// Stores the mode first, so OnGUI switches toggle style at once, then waits 0.5 s before
    /// rebuilding the shown list and affordability flags.
    /// </summary>
    public virtual IEnumerator Refresh(int ai_type)
    {
        i_showType = ai_type;
        yield return new WaitForSeconds(0.5f);
        ShowIcons(ai_type);
        SetIconActiveFlag();
    }

    /// <summary>
    /// Moves the icon centre to the mouse. Input.mousePosition has its origin at the bottom left,
    /// so y is flipped to GUI coordinates with the origin at the top left.
    /// </summary>
    public virtual void SetIconOffset(string as_itemType)
    {
        Vector2 v_position = new Vector2();
        v_position = new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y);
        // Anvil and Mortar icons follow the mouse, shifted 100 px left and 200 px up, only when
        // SetIconPosition(true) was called; otherwise the old offset is kept.
        if (as_itemType == "Mortar" || as_itemType == "Anvil")
        {
            if (b_manufacturerPosition)
            {
                v_iconOffset = new Vector2(v_position.x - 100, v_position.y - 200);
            }
            else
            {
                return;
            }
        }
        else
        {
            v_iconOffset = v_position;
        }
        // Converts back to unscaled GUI space because OnGUI scales around the origin; at scale 0.5
        // a mouse x of 300 becomes 600, which draws at 300 on screen.
        if (global.b_screenScaleMod)
        {
            v_iconOffset *= 1 / global.f_screenScale;
        }
    }

    /// <summary>
    /// Reloads the inventory and resets paging to the first item; the category changes only while
    /// the shop is open, but the list is rebuilt either way.
    /// </summary>
    public virtual void ItemRefresh(string as_itemType)
    {
        LoadIcons();
        if (b_shop)
        {
            s_itemType = as_itemType;
        }
        i_iconIdx = 0;
        ShowIcons(i_showType);
        SetIconActiveFlag();
    }

    /// <summary>
    /// Keeps one placeholder entry per free box in slots 1 to 12 of profile.horsesProperties. With
    /// ab_make, old placeholders are cleared and then written into the first empty slots until
    /// boxes minus horses are filled, so 4 boxes with 2 horses gives 2 placeholders. Without
    /// ab_make, placeholders are only removed. Slot 0 is never touched.
    /// </summary>
    public virtual void MakeEmptyBox(bool ab_make)
    {
        int i = new int();
        int i_index = new int();
        int i_number = new int();
        if (ab_make)
        {
            // Placeholders are added only when boxes outnumber horses; when they do not, existing
            // placeholders are left as they are.
            if (properties.i_boxNumber > properties.horseNumber)
            {
                for (i_number = 1; i_number <= 12; i_number++)
                {
                    if (profile.horsesProperties[i_number] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
                    {
                        profile.horsesProperties[i_number] = string.Empty;
                    }
                }
                i = properties.i_boxNumber - properties.horseNumber;
                while (i > 0 && i_index <= 12)
                {
                    i_index++;
                    if (profile.horsesProperties[i_index] == string.Empty)
                    {
                        profile.horsesProperties[i_index] = "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,";
                        i--;
                    }
                }
            }
        }
        if (ab_make == false)
        {
            for (i_number = 1; i_number <= 12; i_number++)
            {
                if (profile.horsesProperties[i_number] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
                {
                    profile.horsesProperties[i_number] = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds o_items from the comma-separated inventory records. Field 4 selects the building,
    /// field 7 is split on ';' and its first token becomes the collider name, and the icon textures
    /// are loaded from Resources with "_off" and "_on" suffixes.
    /// </summary>
    public virtual void LoadIcons()
    {
        string[] s_fields = null;
        Item o_item = null;
        string[] s_items = null;
        o_items.Clear();
        var s_inventory = properties.s_itemInventory;
        for (int i_idx = 0, i_count = s_inventory.Length; i_idx < i_count; i_idx++)
        {
            string s_item = s_inventory[i_idx];
            s_fields = s_item.Split(new char[] {","[0]});
            if (s_fields[4] == profile.currentBuilding)
            {
                o_item = new Item();
                o_item.SetProperties(s_item);
                o_item.t_texture = Resources.Load("Icons/" + o_item.icon + "_off") as Texture;
                o_item.t_textureGlow = Resources.Load("Icons/" + o_item.icon + "_on") as Texture;
                // Affordability is fixed at load time; SetIconActiveFlag recomputes it after money
                // changes.
                o_item.b_active = profile.money >= o_item.gold;
                s_items = s_fields[7].Split(new char[] {";"[0]});
                o_item.s_collider = s_items[0];
                o_items.Add(o_item);
            }
        }
    }

    /// <summary>
    /// Maps the shop category to the item family it lists, so Anvil sells Metal and Mortar sells
    /// Herb, then filters o_items into o_shownItems according to the display mode.
    /// </summary>
    public virtual void ShowIcons(int ai_type)
    {
        System.Collections.ArrayList o_type = new System.Collections.ArrayList();
        string s_itemTypeName = null;
        switch (s_itemType)
        {
            case "Anvil":
                o_type.Add("Metal");
                break;
            case "Mortar":
                o_type.Add("Herb");
                break;
            case "Drug":
                o_type.Add("Drug");
                break;
            case "FeederGranary":
                o_type.Add("Hay");
                break;
            default:
                o_type.Add(s_itemType);
                break;
        }
        o_shownItems.Clear();
        // Mode 0 lists level 1 colts, plus level 2 colts only when the stable is at level 5, and
        // forces the category to Colt while the shop is open.
        if (ai_type == 0)
        {
            if (b_shop)
            {
                s_itemType = "Colt";
            }
            foreach (Item o_itemTemp in o_items)
            {
                if (o_itemTemp.type == "Colt" && o_itemTemp.level == 1 || o_itemTemp.type == "Colt" && o_itemTemp.level == 2 && properties.stableLevel == 5)
                {
                    o_shownItems.Add(o_itemTemp);
                }
            }
        }
        if (ai_type == 1)
        {
            foreach (Item o_item in o_items)
            {
                s_itemTypeName = o_item.typeName;
                // Non-colt items are shown when their typeName without its last two characters
                // matches the family ("Metal03" becomes "Metal") and the selected horse record
                // does not already contain that typeName. typeName must be at least two characters
                // long for Substring to succeed.
                if (o_item.type != "Colt" && profile.horsesProperties[properties.boxIdx].Contains(o_item.typeName) == false && o_type.Contains(s_itemTypeName.Substring(0, s_itemTypeName.Length - 2)))
                {
                    o_shownItems.Add(o_item);
                }
            }
        }
        if (ai_type == 2)
        {
            foreach (Item o_item2 in o_items)
            {
                s_itemTypeName = o_item2.typeName;
                if (o_item2.type != "Colt" && profile.horsesProperties[properties.boxIdx].Contains(o_item2.typeName) == false && o_type.Contains(s_itemTypeName.Substring(0, s_itemTypeName.Length - 2)))
                {
                    o_shownItems.Add(o_item2);
                }
            }
        }
        SetIconActiveFlag();
    }

    /// <summary>
    /// Completes a purchase of the item picked in OnGUI. Colts are placed in the selected box;
    /// ordinary items go to the horse through properties.AddItem; Herb, Metal and items with a
    /// non-zero counter are charged and sent to the manufacturer. Returns whether the purchase went
    /// through.
    /// </summary>
    public virtual bool BuyItem(Item ao_item)
    {
        bool b_itemBought = new bool();
        bool b_horseBought = new bool();
        AudioClip ac_clip = null;
        if (ao_item.type == "Colt")
        {
            // BuyHorse writes the horse record; only on success is money charged, the inventory
            // entry and shown icon removed, and the shop closed.
            b_itemBought = b_horseBought = BuyHorse(ao_item);
            if (b_horseBought)
            {
                profile.ModifyMoney(-ao_item.gold);
                properties.RemoveInventoryItem(ao_item.typeName);
                sc_horseSelect.GetActualHorse();
                o_shownItems.RemoveAt(i_itemIdx);
                SetShop(false);
                ac_clip = Resources.Load("Sound/FXGUI/Good_1") as AudioClip;
                AudioSource.PlayClipAtPoint(ac_clip, this.transform.position, profile.f_soundVolume);
            }
            // Refills placeholders after the horse count changes, so the remaining free boxes
            // still appear in the Stable.
            if (properties.i_boxNumber > properties.horseNumber && profile.currentBuilding == "Stable")
            {
                MakeEmptyBox(true);
            }
            global.b_panelOpen = false;
        }
        else
        {
            if (ao_item.counter == 0 && ao_item.typeName.StartsWith("Herb") == false && ao_item.typeName.StartsWith("Metal") == false)
            {
                b_itemBought = b_horseBought = properties.AddItem(ao_item);
                if (b_horseBought)
                {
                    // A gold value of -1 marks an item that costs nothing here and instead
                    // re-initialises the manufacturer; Drug01 and Mood items are charged but stay
                    // in the inventory, so they can be bought again.
                    if (ao_item.gold != -1)
                    {
                        profile.ModifyMoney(-ao_item.gold);
                        if (ao_item.typeName != "Drug01" && ao_item.typeName.StartsWith("Mood") == false)
                        {
                            properties.RemoveInventoryItem(ao_item.typeName);
                            o_shownItems.RemoveAt(i_itemIdx);
                        }
                    }
                    else
                    {
                        go_manufacturer.SendMessage("Init");
                    }
                    // Drugs placed on the feeder or blotter start the eating or drinking animation
                    // on the current horse.
                    if (ao_item.typeName.StartsWith("Drug"))
                    {
                        if (ao_item.s_collider == "Feeder")
                        {
                            properties.g_horse.SendMessage("SetNextAnim", "IdleEat1");
                        }
                        if (ao_item.s_collider == "Blotter")
                        {
                            properties.g_horse.SendMessage("SetNextAnim", "IdleDrink1");
                        }
                    }
                    mouseCursor.SetCursor("DefaultCursor_icon");
                    properties.o_currentIcon.Clear();
                }
                sc_horseSelect.ShowHorseItems();
            }
            else
            {
                // Ingredient path: charged, removed from inventory and from o_shownItems at
                // i_itemIdx, then sent by type name to the manufacturer's AddComponent.
                profile.ModifyMoney(-ao_item.gold);
                properties.RemoveInventoryItem(ao_item.typeName);
                o_shownItems.RemoveAt(i_itemIdx);
                go_manufacturer.SendMessage("AddComponent", ao_item.typeName);
                mouseCursor.SetCursor("DefaultCursor_icon");
                properties.o_currentIcon.Clear();
                ac_clip = Resources.Load("Sound/FXGUI/Good_1") as AudioClip;
                AudioSource.PlayClipAtPoint(ac_clip, this.transform.position, profile.f_soundVolume);
                SetIconActiveFlag();
                b_itemBought = true;
            }
        }
        return b_itemBought;
    }

    /// <summary>
    /// Creates a horse in the selected box if the player can afford it. It draws names
    /// "HorseName00" to "HorseName29" until one not in use is found; i comes from 0 to 29, and
    /// "0"+i keeps its last two characters, so 7 gives "07" and 23 gives "23".
    /// </summary>
    public virtual bool BuyHorse(Item ao_horse)
    {
        bool b_isBought = new bool();
        int i = new int();
        string s = null;
        string s_name = null;
        if (ao_horse.gold <= profile.money)
        {
            i = UnityEngine.Random.Range(0, 30);
            s = "0" + i;
            s = s.Substring(s.Length - 2, 2);
            s_name = dictionary.GetWord("HorseName" + s, profile.language, 2);
            while (properties.GetSameHorseName(s_name))
            {
                i = UnityEngine.Random.Range(0, 30);
                s = "0" + i;
                s = s.Substring(s.Length - 2, 2);
                s_name = dictionary.GetWord("HorseName" + s, profile.language, 2);
            }
            ao_horse.typeName = s_name;
            // The horse's item list starts with its tempData followed by the default level 00
            // equipment set.
            ao_horse.items = ao_horse.tempData + ";Blotter00;Feeder00;Bucket00;Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00";
            // Starting mood is a random whole number from 70 to 90 scaled by 100000, so it falls
            // between 7000000 and 9000000; the material suffix is a random number from 1 to 5.
            ao_horse.mood = UnityEngine.Random.Range(70, 91) * 100000;
            ao_horse.tempData = string.Empty;
            ao_horse.icon = string.Empty;
            ao_horse.material = "Superhorse00Diff0" + UnityEngine.Random.Range(1, 6);
            // The record must be written before horseNumber is increased, because MakeEmptyBox
            // compares box and horse counts afterwards.
            profile.horsesProperties[properties.boxIdx] = ao_horse.GetProperties();
            properties.horseNumber = properties.horseNumber + 1;
            b_isBought = true;
            go_horseSelect.SendMessage("ShowEmptyBoxCollider", properties.boxIdx);
        }
        return b_isBought;
    }

    /// <summary>
    /// Re-evaluates affordability of every loaded item against current money; called after every
    /// list rebuild and purchase.
    /// </summary>
    public virtual void SetIconActiveFlag()
    {
        foreach (Item o_item in o_items)
        {
            o_item.b_active = profile.money >= o_item.gold;
        }
    }

    /// <summary>
    /// Setting the flag and then calling Init runs the full open or close setup, even when the
    /// value has not changed.
    /// </summary>
    public virtual void SetShop(bool ab_value)
    {
        b_shop = ab_value;
        Init();
    }

    /// <summary>
    /// The registered item is shown again and forgotten the next time the shop opens; see Init.
    /// </summary>
    public virtual void RegisterItem(GameObject ago_item)
    {
        go_horseItem = ago_item;
    }

    /// <summary>
    /// Resets the category and tells the horse the shop state. On opening, it picks the category
    /// from the building: Colt in a Stable with no horse, Mortar in the Granary, Anvil at the
    /// Blacksmith. On closing, it drops the held icon and item.
    /// </summary>
    public virtual void Init()
    {
        string s_attention = null;
        s_itemType = string.Empty;
        if (properties.g_horse != null)
        {
            properties.g_horse.SendMessage("SetShop", b_shop);
        }
        if (b_shop)
        {
            if (go_manufacturer != null)
            {
                go_manufacturer.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
            }
            if (go_horseItem != null)
            {
                mouseCursor.SetCursor("DefaultCursor_icon");
                go_horseItem.renderer.enabled = true;
                go_horseItem = null;
            }
            if (profile.currentBuilding == "Stable" && properties.g_horse == null)
            {
                ItemRefresh("Colt");
            }
            if (profile.currentBuilding == "Granary")
            {
                ItemRefresh("Mortar");
                // Fewer than three shown herbs means the mortar cannot be used, so the notice is
                // shown and the shop closes again; SetShop(false) reenters Init and takes the
                // closing branch.
                if (o_shownItems.Count < 3)
                {
                    s_attention = dictionary.GetWord("M_Attention", profile.language, 2) + ";";
                    s_attention += dictionary.GetWord("M_NotEnoughIngredients", profile.language, 3);
                    go_tutorial.SendMessage("InitAttention", s_attention);
                    SetShop(false);
                    if (go_manufacturer != null)
                    {
                        go_manufacturer.SendMessage("ShopOff", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            if (profile.currentBuilding == "Blacksmith")
            {
                ItemRefresh("Anvil");
            }
        }
        if (b_shop == false)
        {
            mouseCursor.SetCursor("DefaultCursor_icon");
            properties.o_currentIcon.Clear();
            properties.o_currentItem.Clear();
        }
    }

    /// <summary>
    /// Spreads ai_piece points evenly on a circle of radius af_radius from af_fromAngle to
    /// af_toAngle degrees, both ends included; with 9 pieces from 135 to 405 the step is 270/8 =
    /// 33.75 degrees. Unity's GUI y axis points down, so angles increase clockwise on screen.
    /// </summary>
    public virtual Vector2[] IconPositions(float af_radius, float af_fromAngle, float af_toAngle, int ai_piece)
    {
        float f_angle = new float();
        float f_step = new float();
        Vector2[] v_positions = null;
        int i = new int();
        v_positions = new Vector2[ai_piece];
        f_angle = af_fromAngle;
        // With ai_piece 1 the divisor is 0 and the step is infinite, but only the start angle is
        // used, so the single point is still valid.
        f_step = (af_toAngle - af_fromAngle) / (ai_piece - 1);
        for (i = 0; i < ai_piece; i++)
        {
            v_positions[i].x = Mathf.Cos(f_angle * Mathf.Deg2Rad) * af_radius;
            v_positions[i].y = Mathf.Sin(f_angle * Mathf.Deg2Rad) * af_radius;
            f_angle += f_step;
        }
        return v_positions;
    }

    /// <summary>
    /// Hides or shows the whole shop GUI, since OnGUI draws nothing while b_gui is false.
    /// </summary>
    public virtual void SetShopIcon(bool ab_value)
    {
        b_gui = ab_value;
    }

    public virtual void SetIconPosition(bool ab_value)
    {
        b_manufacturerPosition = ab_value;
    }
}
