/*
 * Runs an in-game shop panel. OnGUI draws a toggle that opens and closes the shop. While the shop
 * is open, it lays out inventory icons on an arc. LoadIcons keeps the profile's inventory entries
 * for the current building, and ShowIcons groups them by typeName into o_shownItems, counting
 * duplicates in i_piece. Clicking an affordable icon makes it the current icon, and UseItem then
 * calls BuyItem, which either gives the item to the horse or charges money and passes an
 * ingredient to the manufacturer object. Start must run first, because it looks up the profile and
 * horse-select objects that every other method uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class shop2 : MonoBehaviour
{
	private GameObject prof;

	/// <summary>
	/// Found in Start; holds the inventory, current icon and item, selected horse and box index
	/// that the shop reads and changes.
	/// </summary>
	private profile properties;

	private GameObject go_horseSelect;

	private horseSelect sc_horseSelect;

	/// <summary>
	/// Every inventory entry whose building field matches the current building; rebuilt from
	/// scratch by LoadIcons.
	/// </summary>
	private List<Item> o_items = new List<Item>();

	/// <summary>
	/// One entry per distinct typeName that passes the ShowIcons filter, with i_piece counting
	/// copies; OnGUI reads it at index i + i_iconIdx.
	/// </summary>
	private List<Item> o_shownItems = new List<Item>();

	/// <summary>
	/// Last type given to Refresh, reused when ItemRefresh rebuilds the list.
	/// </summary>
	private int i_showType;

	/// <summary>
	/// Index in o_shownItems of the icon being bought; set on click and read by BuyItem to
	/// decrement or remove that entry.
	/// </summary>
	private int i_itemIdx;

	/// <summary>
	/// Filled by GetItemDescription: a header, level, price and two stat blocks.
	/// </summary>
	private string[] s_description = new string[5]
	{

		string.Empty,

		string.Empty,

		string.Empty,

		string.Empty,

		string.Empty
	};

	private int i_level;

	private int i_strength;

	private int i_speed;

	private int i_stamina;

	private int i_dexterity;

	private int i_reflex;

	private int i_intelligence;

	/// <summary>
	/// "Anvil" or "Mortar" selects both the arc layout in OnGUI and the category filter in
	/// ShowIcons; empty means no icons are drawn.
	/// </summary>
	private string s_itemType = string.Empty;

	private GameObject go_horseItem;

	/// <summary>
	/// Arc offsets from IconPositions, added to v_iconOffset for each icon rectangle.
	/// </summary>
	private Vector2[] v_iconPosition;

	private Vector2 v_iconOffset;

	/// <summary>
	/// First shown item drawn; ItemRefresh resets it to 0.
	/// </summary>
	private int i_iconIdx;

	private int i_maxIcon;

	/// <summary>
	/// Set once an arc layout is chosen; icon rectangles are only computed when it is true.
	/// </summary>
	private bool b_mixing;

	/// <summary>
	/// Cleared through SetShopIcon; while false, OnGUI draws nothing.
	/// </summary>
	public bool b_gui = true;

	private bool b_showIcon;

	private Matrix4x4 tRotation;

	/// <summary>
	/// Set through SetIconPosition; when true, SetIconOffset places Mortar and Anvil icons relative
	/// to the mouse and rescales the offset.
	/// </summary>
	private bool b_manufacturerPosition;

	private string s_tooltip;

	/// <summary>
	/// Tracks whether the hover tooltip is showing, so SetTooltip is only called when that state
	/// changes.
	/// </summary>
	private bool b_tooltip;

	private bool b_tooltip2;

	private GameObject go_tutorial;

	private string s_tutorialText;

	public GameObject go_manufacturer;

	public bool b_shop;

	public GUISkin skin;

	/// <summary>
	/// Layout width and height; these are the logical sizes when the scaling mod is on, because
	/// OnGUI scales all drawing by f_screenScale.
	/// </summary>
	private int i_width;

	private int i_height;

	public virtual void Start()
	{
		i_width = Screen.width;
		i_height = Screen.height;
		if (global.b_screenScaleMod)
		{
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		prof = GameObject.Find("profile");
		properties = prof.GetComponent(typeof(profile)) as profile;
		go_horseSelect = GameObject.Find("HorseSelect");
		sc_horseSelect = go_horseSelect.GetComponent(typeof(horseSelect)) as horseSelect;
		go_tutorial = GameObject.Find("Tutorial");
		LoadIcons();
		// Only the stable fills free boxes with placeholders and shows the toggle icon.
		if (profile.currentBuilding == "Stable")
		{
			MakeEmptyBox(true);
			b_showIcon = true;
		}
		s_tooltip = dictionary.GetWord("T_Shop", profile.language, 2);
		// The two tutorial dictionary entries are joined with "*" before being sent to
		// InitTutorialPages.
		s_tutorialText = dictionary.GetWord("M_ShopTutorial", profile.language, 2) + "*";
		s_tutorialText += dictionary.GetWord("M_ShopTutorial", profile.language, 3);
	}

	public virtual void OnGUI()
	{
		if (!b_gui)
		{
			return;
		}
		Rect rect = default(Rect);
		if (global.b_screenScaleMod)
		{
			GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0f, 0f));
		}
		GUI.skin = skin;
		GUI.depth = -2;
		if (b_showIcon)
		{
			// 128-pixel toggle centred at the top of the screen; b_shop follows its state.
			b_shop = GUI.Toggle(new Rect(i_width / 2 - 64, 0f, 128f, 128f), b_shop, string.Empty, "toggleShop");
		}
		// When b_shop is true and a GUI control changed this frame, the change is handled as
		// opening the shop.
		if (b_shop && GUI.changed)
		{
			profile.PlayAudioClip("Money_1", base.transform.position, profile.f_soundVolume);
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
				// Icons start around a point a quarter across and a third down the screen until
				// SetIconOffset moves them.
				v_iconOffset = new Vector2(i_width / 4, i_height / 3);
				// A real horse in the selected box, rather than an "Empty" placeholder, switches
				// the panel to the Lamp type and focuses the lamp object.
				if (!profile.horsesProperties[properties.boxIdx].StartsWith("Empty"))
				{
					ItemRefresh("Lamp");
					GameObject gameObject = GameObject.Find("Lamp");
					gameObject.BroadcastMessage("SetFocus");
				}
				if (properties.g_horse != null)
				{
					properties.g_horse.SendMessage("SetCareingAnim", 0);
				}
				mouseCursor.SetTooltip(false, string.Empty);
				b_tooltip = false;
			}
		}
		// Closing the shop clears the cursor and current selections, then tells the manufacturer,
		// the focused item and the horse.
		if (!b_shop && GUI.changed)
		{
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
			profile.PlayAudioClip("Money_1", base.transform.position, profile.f_soundVolume);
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
		// In the stable tutorial, a tooltip shows while the closed toggle is hovered and hides
		// when the mouse leaves it.
		if (!b_shop && profile.b_tutorial && profile.currentBuilding == "Stable")
		{
			Rect position = new Rect(i_width / 2 - 64, 0f, 128f, 128f);
			if (position.Contains(Event.current.mousePosition) && !b_tooltip)
			{
				mouseCursor.SetTooltip(true, s_tooltip);
				b_tooltip = true;
			}
			if (!position.Contains(Event.current.mousePosition) && b_tooltip)
			{
				mouseCursor.SetTooltip(false, string.Empty);
				b_tooltip = false;
			}
		}
		if (b_shop)
		{
			// Anvil uses nine icons on a radius of 210 from 135 to 405 degrees, so the step is
			// (405-135)/8 = 33.75 degrees.
			if (s_itemType == "Anvil")
			{
				v_iconPosition = IconPositions(210f, 135f, 405f, 9);
				i_maxIcon = 9;
				b_mixing = true;
			}
			else if (s_itemType == "Mortar")
			{
				// Below 1280 width, Mortar uses a tighter radius of 220 instead of 240.
				if (i_width < 1280)
				{
					v_iconPosition = IconPositions(220f, 155f, 385f, 9);
				}
				else
				{
					v_iconPosition = IconPositions(240f, 155f, 385f, 9);
				}
				i_maxIcon = 9;
				b_mixing = true;
			}
			if (s_itemType != string.Empty)
			{
				for (int i = 0; i < i_maxIcon; i++)
				{
					// Arc slots beyond the number of shown items stay empty.
					if (o_shownItems.Count <= i + i_iconIdx)
					{
						continue;
					}
					if (b_mixing)
					{
						rect = new Rect(v_iconPosition[i].x + v_iconOffset.x, v_iconPosition[i].y + v_iconOffset.y, 128f, 128f);
					}
					// The glow texture is shown while hovered, falling back to the off texture
					// when no glow icon was loaded.
					Texture image = ((!rect.Contains(Event.current.mousePosition)) ? o_shownItems[i + i_iconIdx].t_texture : o_shownItems[i + i_iconIdx].t_textureGlow);
					if (image == null)
					{
						image = o_shownItems[i + i_iconIdx].t_texture;
					}
					// A button is disabled when its entry's b_enabled is false; BuyItem sets that
					// after one piece of a stack is used.
					GUI.enabled = o_shownItems[i].b_enabled;
					if (GUI.Button(rect, image, "buttonEmpty"))
					{
						if (o_shownItems[i].b_active)
						{
							// Clicking the icon already selected deselects it and resets the
							// cursor.
							if (properties.o_currentIcon.typeName == o_shownItems[i + i_iconIdx].typeName)
							{
								mouseCursor.SetCursor("DefaultCursor_icon");
								properties.o_currentIcon.Clear();
								i_itemIdx = 0;
							}
							else
							{
								// Copies the item into the current icon and remembers its index;
								// the purchase runs 0.1 seconds later through UseItem.
								properties.o_currentIcon.SetProperties(o_shownItems[i + i_iconIdx].GetProperties());
								properties.o_currentItem.Clear();
								i_itemIdx = i + i_iconIdx;
								StartCoroutine(UseItem(properties.o_currentIcon));
							}
						}
						else
						{
							// An unaffordable icon (money below its gold) shows a not-enough-money
							// notice instead of buying.
							string attention = dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_NotEnoughMoney", profile.language, 3);
							go_tutorial.SendMessage("InitAttention", attention);
						}
					}
					// Piece count drawn at the icon's top-left corner.
					GUI.Label(new Rect(rect.x + 15, rect.y + 5, 32f, 32f), string.Empty + o_shownItems[i].i_piece, "labelYellow20CenterFrame");
				}
				GUI.enabled = true;
			}
			// An invisible full-screen button drawn after the icons sends ShopOff to the
			// manufacturer when clicked.
			if (GUI.Button(new Rect(0f, 0f, Screen.width, Screen.height), text: string.Empty, style: "buttonEmpty") && go_manufacturer != null)
			{
				go_manufacturer.SendMessage("ShopOff", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void OnDisable()
	{
		// Removes the stable placeholder boxes when the component is disabled.
		MakeEmptyBox(false);
	}

	public virtual void GetItemDescription(Item ao_item)
	{
		// Colts show level, price and the text for their superHorseType; other items show two stat
		// blocks.
		if (ao_item.type == "Colt")
		{
			s_description[0] = dictionary.GetWord("M_Info", profile.language, 2);
			s_description[1] = dictionary.GetWord("M_Level", profile.language, 2) + ": " + ao_item.level;
			s_description[2] = dictionary.GetWord("M_Price", profile.language, 2) + ": " + ao_item.gold;
			s_description[3] = dictionary.GetWord(ao_item.superHorseType, profile.language, 3) + "\n";
			return;
		}
		s_description[0] = dictionary.GetWord("M_Info", profile.language, 2);
		s_description[1] = dictionary.GetWord("M_Level", profile.language, 2) + ": " + ao_item.level;
		s_description[2] = dictionary.GetWord("M_Price", profile.language, 2) + ": " + ao_item.gold;
		s_description[3] = dictionary.GetWord("M_Strength", profile.language, 2) + ": " + ao_item.strength + "\n";
		s_description[3] += dictionary.GetWord("M_Speed", profile.language, 2) + ": " + ao_item.speed + "\n";
		s_description[3] += dictionary.GetWord("M_Stamina", profile.language, 2) + ": " + ao_item.stamina + "\n";
		// Converts a regeneration value to a percentage around 100; for example 25000 gives
		// 25000/1000 + 100 = 125%.
		s_description[3] += dictionary.GetWord("M_Relax", profile.language, 2) + ": " + (ao_item.relaxRegeneration / 1000 + 100) + "%";
		s_description[4] = dictionary.GetWord("M_Dexterity", profile.language, 2) + ": " + ao_item.dexterity + "\n";
		s_description[4] += dictionary.GetWord("M_Reflex", profile.language, 2) + ": " + ao_item.reflex + "\n";
		s_description[4] += dictionary.GetWord("M_Intelligence", profile.language, 2) + ": " + ao_item.intelligence + "\n";
		s_description[4] += dictionary.GetWord("M_Mood", profile.language, 2) + ": " + (ao_item.moodRegeneration / 1000 + 100) + "%";
	}

	/// <summary>
	/// Coroutine: stores the type, waits half a second, then rebuilds the shown list and
	/// affordability flags.
	/// </summary>
	public virtual IEnumerator Refresh(int ai_type)
	{
		i_showType = ai_type;
		yield return new WaitForSeconds(0.5f);
		ShowIcons(ai_type);
		SetIconActiveFlag();
	}

	public virtual void SetIconOffset(string as_itemType)
	{
		Vector2 vector = default(Vector2);
		// Mouse position has its origin at the bottom-left, so y is flipped into GUI coordinates.
		vector = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		if (as_itemType == "Mortar" || as_itemType == "Anvil")
		{
			if (b_manufacturerPosition)
			{
				// Shifts the arc centre 100 left and 200 up, in scaled pixels, from the cursor.
				v_iconOffset = new Vector2(vector.x - 100f * global.f_screenScale, vector.y - 200f * global.f_screenScale);
			}
		}
		else
		{
			v_iconOffset = vector;
		}
		// Divides by the scale so the offset lands in the unscaled space that OnGUI later scales.
		if (global.b_screenScaleMod && b_manufacturerPosition)
		{
			v_iconOffset *= 1f / global.f_screenScale;
		}
	}

	/// <summary>
	/// Reloads the inventory, changes the item type only while the shop is open, resets to the
	/// first icon and rebuilds the shown list.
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

	public virtual void MakeEmptyBox(bool ab_make)
	{
		int num3 = default(int);
		// Works on horsesProperties slots 1 to 12. Old placeholders are cleared first, then the
		// first empty slots are refilled, one for each box without a horse; for example, 5 boxes
		// and 3 horses give 2 placeholders.
		if (ab_make && properties.i_boxNumber > properties.horseNumber)
		{
			for (num3 = 1; num3 <= 12; num3++)
			{
				if (profile.horsesProperties[num3] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
				{
					profile.horsesProperties[num3] = string.Empty;
				}
			}
			int num4 = properties.i_boxNumber - properties.horseNumber;
			int num5 = 0;
			while (num4 > 0 && num5 <= 12)
			{
				num5++;
				if (profile.horsesProperties[num5] == string.Empty)
				{
					profile.horsesProperties[num5] = "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,";
					num4--;
				}
			}
		}
		if (ab_make)
		{
			return;
		}
		// With ab_make false, every placeholder record is removed again.
		for (num3 = 1; num3 <= 12; num3++)
		{
			if (profile.horsesProperties[num3] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
			{
				profile.horsesProperties[num3] = string.Empty;
			}
		}
	}

	public virtual void LoadIcons()
	{
		string[] array = null;
		Item item = null;
		string[] array2 = null;
		o_items.Clear();
		foreach (string text in properties.s_itemInventory)
		{
			// Inventory strings are comma-separated: field 4 is the building and the part of field
			// 7 before ';' is the collider name.
			array = text.Split("," [0]);
			if (!(array[4] == profile.currentBuilding))
			{
				continue;
			}
			item = new Item();
			item.SetProperties(text);
			item.t_texture = Resources.Load("Icons/" + item.icon + "_off") as Texture;
			item.t_textureGlow = Resources.Load("Icons/" + item.icon + "_on") as Texture;
			// An item is active only when the player can afford its gold price.
			item.b_active = profile.money >= item.gold;
			array2 = array[7].Split(";" [0]);
			item.s_collider = array2[0];
			o_items.Add(item);
		}
	}

	public virtual void ShowIcons(int ai_type)
	{
		ArrayList arrayList = new ArrayList();
		bool flag = false;
		Item item = null;
		string text = null;
		if (s_itemType == "Anvil")
		{
			arrayList.Add("Metal");
		}
		else if (s_itemType == "Mortar")
		{
			arrayList.Add("Herb");
		}
		o_shownItems.Clear();
		foreach (Item o_item in o_items)
		{
			text = o_item.typeName;
			// The typeName without its last two characters must match the category; for example,
			// "Herb03" matches "Herb".
			if (!arrayList.Contains(text.Substring(0, text.Length - 2)))
			{
				continue;
			}
			flag = false;
			foreach (Item o_shownItem in o_shownItems)
			{
				// Duplicates raise i_piece on the existing entry instead of adding a new icon.
				if (o_item.typeName == o_shownItem.typeName)
				{
					flag = true;
					o_shownItem.i_piece++;
				}
			}
			if (flag)
			{
				continue;
			}
			item = new Item();
			item.SetProperties(o_item.GetProperties());
			item.t_texture = Resources.Load("Icons/" + item.icon + "_off") as Texture;
			item.t_textureGlow = Resources.Load("Icons/" + item.icon + "_on") as Texture;
			item.b_active = profile.money >= item.gold;
			o_shownItems.Add(item);
		}
	}

	public virtual IEnumerator UseItem(Item ao_item)
	{
		yield return new WaitForSeconds(0.1f);
		BuyItem(ao_item);
	}

	public virtual bool BuyItem(Item ao_item)
	{
		bool result = false;
		bool flag = false;
		AudioClip clip = null;
		// Items with counter 0 that are not Herb or Metal take the equipment path: the item is
		// added to the horse, and money is charged unless gold is -1.
		if (ao_item.counter == 0 && !ao_item.typeName.StartsWith("Herb") && !ao_item.typeName.StartsWith("Metal"))
		{
			result = (flag = properties.AddItem(ao_item));
			if (flag)
			{
				if (ao_item.gold != -1)
				{
					profile.ModifyMoney(-ao_item.gold);
					// Drug01 and Mood items remain in the inventory after purchase; other items
					// are removed from both the inventory and the shown list.
					if (ao_item.typeName != "Drug01" && !ao_item.typeName.StartsWith("Mood"))
					{
						properties.RemoveInventoryItem(ao_item.typeName);
						o_shownItems.RemoveAt(i_itemIdx);
					}
				}
				else
				{
					go_manufacturer.SendMessage("Init");
				}
				// Drugs whose collider is Feeder or Blotter start the horse's eat or drink
				// animation.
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
			// The horse-select item display is refreshed whether or not AddItem succeeded.
			sc_horseSelect.ShowHorseItems();
		}
		else
		{
			// Ingredient path: charges money, removes one copy from the inventory, then disables
			// the icon of a stack that still has pieces or removes the icon, and sends the
			// component to the manufacturer.
			profile.ModifyMoney(-ao_item.gold);
			properties.RemoveInventoryItem(ao_item.typeName);
			if (o_shownItems[i_itemIdx].i_piece > 1)
			{
				o_shownItems[i_itemIdx].i_piece--;
				o_shownItems[i_itemIdx].b_enabled = false;
			}
			else
			{
				o_shownItems.RemoveAt(i_itemIdx);
			}
			go_manufacturer.SendMessage("AddComponent", ao_item.typeName);
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentIcon.Clear();
			clip = Resources.Load("Sound/FXGUI/Good_1") as AudioClip;
			AudioSource.PlayClipAtPoint(clip, base.transform.position, profile.f_soundVolume);
			SetIconActiveFlag();
			result = true;
		}
		return result;
	}

	public virtual bool BuyHorse(Item ao_horse)
	{
		bool flag = default(bool);
		int num = default(int);
		string text = null;
		string horseName = null;
		if (ao_horse.gold <= profile.money)
		{
			// Random.Range with ints excludes 30, so num is 0 to 29; "0"+num keeps its last two
			// characters, so 7 gives "07" and 23 gives "23".
			num = UnityEngine.Random.Range(0, 30);
			text = "0" + num;
			text = text.Substring(text.Length - 2, 2);
			horseName = dictionary.GetWord("HorseName" + text, profile.language, 2);
			// Draws again until the name is not used by another horse.
			while (properties.GetSameHorseName(horseName))
			{
				num = UnityEngine.Random.Range(0, 30);
				text = "0" + num;
				text = text.Substring(text.Length - 2, 2);
				horseName = dictionary.GetWord("HorseName" + text, profile.language, 2);
			}
			ao_horse.typeName = horseName;
			// New horses get their tempData plus a fixed set of care items, each with suffix 00.
			ao_horse.items = ao_horse.tempData + ";Blotter00;Feeder00;Bucket00;Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00";
			// Mood is 70 to 90 times 100000; for example, 80 gives 8000000.
			ao_horse.mood = UnityEngine.Random.Range(70, 91) * 100000;
			ao_horse.tempData = string.Empty;
			ao_horse.icon = string.Empty;
			ao_horse.material = "Superhorse00Diff0" + UnityEngine.Random.Range(1, 6);
			// Writes the horse into the selected box, raises the horse count and tells horseSelect
			// to update that box.
			profile.horsesProperties[properties.boxIdx] = ao_horse.GetProperties();
			properties.horseNumber = properties.horseNumber + 1;
			flag = true;
			go_horseSelect.SendMessage("ShowEmptyBoxCollider", properties.boxIdx);
		}
		return flag;
	}

	public virtual void SetIconActiveFlag()
	{
		// Rechecks affordability for both lists after money changes.
		foreach (Item o_item in o_items.Concat(o_shownItems))
		{
			o_item.b_active = profile.money >= o_item.gold;
		}
	}

	public virtual void SetShop(bool ab_value)
	{
		b_shop = ab_value;
		// Mirrors the shop state into the global panel flag before Init reacts to it.
		global.b_panelOpen = b_shop;
		Init();
	}

	public virtual void RegisterItem(GameObject ago_item)
	{
		// Init shows this object's renderer again and forgets it the next time the shop opens.
		go_horseItem = ago_item;
	}

	public virtual void Init()
	{
		// Clears the item type so that only the building-specific branch below sets a new one.
		s_itemType = string.Empty;
		string text = null;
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
			// The item type depends on the building: Colt for an empty stable box, Mortar for the
			// Granary and Anvil for the Blacksmith.
			if (profile.currentBuilding == "Stable" && properties.g_horse == null)
			{
				ItemRefresh("Colt");
			}
			if (profile.currentBuilding == "Granary")
			{
				ItemRefresh("Mortar");
				// Mortar needs at least three distinct ingredient icons; with fewer, a notice is
				// shown and SetShop(false) closes the shop again.
				if (o_shownItems.Count < 3)
				{
					text = dictionary.GetWord("M_Attention", profile.language, 2) + ";";
					text = text + dictionary.GetWord("M_NotEnoughIngredients", profile.language, 3);
					go_tutorial.SendMessage("InitAttention", text);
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
		if (!b_shop)
		{
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentIcon.Clear();
			properties.o_currentItem.Clear();
		}
	}

	public virtual Vector2[] IconPositions(float af_radius, float af_fromAngle, float af_toAngle, int ai_piece)
	{
		float num = default(float);
		float num2 = default(float);
		Vector2[] array = null;
		array = new Vector2[ai_piece];
		num = af_fromAngle;
		// Angles are spread evenly with both ends included. Because GUI y grows downward, a
		// positive sine places the icon lower; for Anvil the angles run 135, 168.75 and so on up
		// to 405.
		num2 = (af_toAngle - af_fromAngle) / (float)(ai_piece - 1);
		for (int i = 0; i < ai_piece; i++)
		{
			array[i].x = Mathf.Cos(num * Mathf.Deg2Rad) * af_radius;
			array[i].y = Mathf.Sin(num * Mathf.Deg2Rad) * af_radius;
			num += num2;
		}
		return array;
	}

	public virtual void SetShopIcon(bool ab_value)
	{
		b_gui = ab_value;
	}

	public virtual void SetIconPosition(bool ab_value)
	{
		b_manufacturerPosition = ab_value;
	}

	public virtual void Main()
	{
	}
}
