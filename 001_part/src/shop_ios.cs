/*
 * Runs an in-world shop panel drawn with immediate-mode GUI, which lists purchasable items from
 * the profile inventory for the current building and buys colts, horse care items or crafting
 * ingredients. Start caches the profile and horse selection objects and loads the items, then
 * OnGUI draws a toggle that opens the panel and, while it is open, lays out up to three item icons
 * plus previous and next buttons on a circular arc. LoadIcons fills the full item list, ShowIcons
 * filters it into the shown list, and selecting an icon copies its data into the profile's current
 * icon so BuyItem can act on it. The open state lives in b_shop, and every open or close runs
 * Init, which reloads items for the building and notifies the horse and manufacturer objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class shop_ios : MonoBehaviour
{
	private GameObject prof;
	
	private int i_width;
	private int i_height;

	/// <summary>
	/// Every inventory entry whose building field matches the current building, rebuilt on each
	/// LoadIcons call.
	/// </summary>
	private List<Item> o_items = new List<Item>();
	/// <summary>
	/// Filtered subset of o_items that is actually paged through on screen; BuyItem removes bought
	/// entries from it by index.
	/// </summary>
	private List<Item> o_shownItems = new List<Item>();

	/// <summary>
	/// Filter mode used by ShowIcons: 0 lists colts, 1 and 2 list non-colt items matching the
	/// current item type.
	/// </summary>
	private int i_showType;
	/// <summary>
	/// Index into o_shownItems of the selected item (page start plus slot), used by BuyItem to
	/// remove the bought entry.
	/// </summary>
	private int i_itemIdx;

	private profile properties;	
	/// <summary>
	/// Slot number on the current page (0 to 2) of the highlighted icon, or -1 when nothing is
	/// selected; it is not a list index.
	/// </summary>
	private int i_itemSelected;

	private GameObject go_horseSelect;
	private horseSelect sc_horseSelect;
	
	/// <summary>
	/// Five text lines passed to the info windows; GetItemDescription overwrites them for the
	/// selected item.
	/// </summary>
	private string[] s_description = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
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
	/// Five arc points from IconPositions: index 0 is the previous button, 1 to 3 are item slots
	/// and 4 is the next button.
	/// </summary>
	private Vector2[] v_iconPosition;
	/// <summary>
	/// Screen point the arc is centred on; added to every v_iconPosition entry when drawing.
	/// </summary>
	private Vector2 v_iconOffset; 
	/// <summary>
	/// Index in o_shownItems of the first icon on the current page.
	/// </summary>
	private int i_iconIdx;
	private int i_maxIcon;
	
	public bool b_gui = true;
	private bool b_showIcon = false;
	private Matrix4x4 tRotation;
	
	public GameObject go_manufacturer;
	private bool b_manufacturerPosition = false;
	
	private string s_tooltip;
	private bool b_tooltip = false;
	private GameObject go_tutorial;
	private string s_tutorialText;
	private string s_shop;
	private string s_buyColt;
	private string s_btnBuy;
	
	public bool b_shop = false;
	public GUISkin skin;
	
	public virtual void Start()
	{
		// Screen size is read once here, then replaced by the scaled layout size when the scale
		// mode is on, so all rectangles below use one coordinate space.
		i_width = Screen.width;
		i_height = Screen.height;
		i_itemSelected = -1;
		if( @global.b_screenScaleMod )
		{
			i_width = @global.i_modWidth;
			i_height = @global.i_modHeight;
		}
		
		prof = GameObject.Find( "profile" );
		properties = (profile)prof.GetComponent( typeof( profile ) );
		go_horseSelect = GameObject.Find("HorseSelect");
		sc_horseSelect = (horseSelect)go_horseSelect.GetComponent( typeof( horseSelect ) );
		
		go_tutorial = GameObject.Find( "Tutorial" );
		
		LoadIcons();
		// The stable gets placeholder entries for its free boxes and is the only building where
		// this script shows its own open toggle.
		if( profile.currentBuilding == "Stable" )
		{
			MakeEmptyBox( true );
			b_showIcon = true;
		}

		s_tooltip = dictionary.GetWord( "T_Shop", profile.language, 2 );
		// The two tutorial pages are joined with "*", which InitTutorialPages receives as one
		// string.
		s_tutorialText = dictionary.GetWord( "M_ShopTutorial", profile.language, 2 ) + "*";
		s_tutorialText += dictionary.GetWord( "M_ShopTutorial", profile.language, 3 );
		s_shop = dictionary.GetWord( "M_Shop", profile.language, 2 );
		s_buyColt = dictionary.GetWord( "M_BuyColt", profile.language, 2 );
		s_btnBuy = dictionary.GetWord( "M_Buy", profile.language, 2 );
	}
	
	public virtual void OnGUI()
	{
		int i;
		GameObject go = null;
		string s = null;
		Rect r;
		
		Texture t = null;

		if( b_gui )
		{
			// Scaling around the top-left corner makes the fixed pixel rectangles below match the
			// i_width and i_height used for layout.
			if( @global.b_screenScaleMod )
				GUIUtility.ScaleAroundPivot( new Vector2( @global.f_screenScale, @global.f_screenScale ), new Vector2( 0, 0 ) );

			GUI.skin = skin;

			GUI.depth = 2;
			if( b_showIcon )
			{	
				// With show type 0 the toggle is drawn as the larger buy-colt button; otherwise it
				// is the round shop button with its label drawn twice, offset by two pixels in
				// yellow and red.
				if( i_showType != 0 )
				{
					b_shop = GUI.Toggle( new Rect( i_width / 2 - 64, 0, 128, 128 ), b_shop, string.Empty, "toggleShop" );
					GUI.Label( new Rect( i_width / 2 - 64 - 34, 2, 200, 128 ), s_shop, "labelYellow40Center" );
					GUI.Label( new Rect( i_width / 2 - 64 - 36, 0, 200, 128 ), s_shop, "labelRed40Center" );
				}
				else
				{
					b_shop = GUI.Toggle( new Rect( i_width / 2 - 256 / 2, 7, 256, 80 ), b_shop, string.Empty, "toggleBuyColt" );
					GUI.Label( new Rect( i_width / 2 - 256 / 2, 40, 256, 50 ), s_buyColt, "labelYellow40Center" );
					
				
				}
				@global.b_shopOpen = b_shop;
			}
			
			// GUI.changed is set by the toggle above, so this block runs once on the frame the
			// panel is opened rather than every frame.
			if( b_shop && GUI.changed )
			{
				@global.b_panelOpen = true;

				profile.PlayAudioClip( "Money_1", transform.position, profile.f_soundVolume );

				Init();
				if( profile.b_tutorial )
				{
					go_tutorial.SendMessage( "InitTutorialPages", s_tutorialText );
					mouseCursor.SetTooltip( false, string.Empty );
					b_tooltip = false;
				}
				
				if( profile.currentBuilding == "Stable" )
				{
					mouseCursor.SetCursor( "DefaultCursor_icon" );
					
					properties.o_currentItem.Clear();
					properties.o_currentIcon.Clear();

					// In the stable the arc is centred at a quarter of the width and a third of
					// the height, and a box holding a horse starts on the lamp items with the Lamp
					// object focused.
					v_iconOffset = new Vector2( i_width / 4 , i_height/3 );

					if( !profile.horsesProperties[properties.boxIdx].StartsWith( "Empty" ) )
					{
						ItemRefresh( "Lamp" );
						go = GameObject.Find( "Lamp" );
						go.BroadcastMessage( "SetFocus" );
					}

					if( properties.g_horse != null )
						properties.g_horse.SendMessage( "SetCareingAnim", 0 );

					mouseCursor.SetTooltip( false, string.Empty );
					b_tooltip = false;
				}
				
			}
			// Closing the panel clears the selection and paging state and tells the manufacturer,
			// the focused item and the horse that the shop is off.
			if( !b_shop && GUI.changed )
			{
				@global.b_panelOpen = false;
				if( profile.b_tutorial )
				{
					mouseCursor.SetTooltip( false, string.Empty );
					b_tooltip = false;
				}
				
				if( profile.currentBuilding == "Stable" )
				{
					mouseCursor.SetCursor( "DefaultCursor_icon" );
					
					properties.o_currentItem.Clear();
					properties.o_currentIcon.Clear();
				}
				
				profile.PlayAudioClip( "Money_1", transform.position, profile.f_soundVolume );
				
				if( go_manufacturer != null )
					go_manufacturer.SendMessage( "ShopOff", SendMessageOptions.DontRequireReceiver );
				if( properties.go_item != null )
					properties.go_item.SendMessage( "LostFocus", SendMessageOptions.DontRequireReceiver );
				if( properties.g_horse != null )
					properties.g_horse.SendMessage( "SetShop", b_shop );
				
				i_itemSelected = -1;
				properties.o_currentIcon.Clear();
				i_itemIdx = 0;
			}
			// While the panel is closed in tutorial mode the tooltip follows the mouse over the
			// shop toggle's rectangle; b_tooltip stops SetTooltip being called again on every
			// frame the state stays the same.
			if( !b_shop && profile.b_tutorial )
			{
				if( new Rect( i_width / 2 - 64, 0, 128, 128 ).Contains( Event.current.mousePosition ) && !b_tooltip )
				{
					mouseCursor.SetTooltip( true, s_tooltip );
					b_tooltip = true;
				}
				if( !new Rect( i_width / 2 - 64, 0, 128, 128 ).Contains( Event.current.mousePosition ) && b_tooltip )
				{
					mouseCursor.SetTooltip( false, string.Empty );
					b_tooltip = false;
				}
			}
			if( b_shop )
			{
				// Each item type chooses its arc as radius, start angle and end angle; every case
				// uses five points and three visible slots, and colts also move the centre below
				// the middle of the screen.
				switch( s_itemType )
				{
					case "Feeder" :
						v_iconPosition = IconPositions( 130, 270, 450, 5 );
						i_maxIcon = 3;
						break;
					case "Blotter" :
						v_iconPosition = IconPositions( 130, 270, 450, 5 );
						i_maxIcon = 3;
						break;
					case "Groomer" :
						v_iconPosition = IconPositions( 150, 290, 430, 5 );
						i_maxIcon = 3;
						break;
					case "Heelbrush" :
						v_iconPosition = IconPositions( 150, 290, 430, 5 );
						i_maxIcon = 3;
						break;
					case "Sponge" :
						v_iconPosition = IconPositions( 150, 290, 430, 5 );
						i_maxIcon = 3;
						break;
					case "Lamp" :
						v_iconPosition = IconPositions( 130, 270, 450, 5 );
						i_maxIcon = 3;
						break;
					case "Bucket" :
						v_iconPosition = IconPositions( 220, 220, 320, 5 );
						i_maxIcon = 3;
						break;
					case "Colt" :
						v_iconPosition = IconPositions( 350, 230, 310, 5 );
						v_iconOffset = new Vector2( i_width/2, i_height/2 + 400 );
						i_maxIcon = 3;
						break;
					case "Anvil" :
						v_iconPosition = IconPositions( 210, 135, 405, 5 );
						i_maxIcon = 3;
						break;
					case "Mortar" :
						v_iconPosition = IconPositions( 240, 155, 385, 5 );
						i_maxIcon = 3;
						break;
				}
				if( s_itemType != string.Empty )
				{
					// Previous is enabled only when the page does not start at the first item.
					GUI.enabled = i_iconIdx > 0;
					if( GUI.Button( new Rect( v_iconPosition[0].x + v_iconOffset.x, v_iconPosition[0].y + v_iconOffset.y, 64, 64 ), string.Empty, "buttonPrev" ) )
					{
						i_iconIdx--;
						i_itemSelected = -1;
						properties.o_currentIcon.Clear();
						i_itemIdx = 0;
					}
					GUI.enabled = true;
					
					// Slot i shows list entry i + i_iconIdx, and slots past the end of the list
					// are skipped, so a short list leaves the later slots empty.
					for( i = 0; i < i_maxIcon; i++ ) if( o_shownItems.Count > i + i_iconIdx )
					{
						r = new Rect( v_iconPosition[i + 1].x + v_iconOffset.x, v_iconPosition[i + 1].y + v_iconOffset.y, 64, 64 );
						
						// The selected slot uses the glow texture, falling back to the normal one
						// when no "_on" icon was found.
						t = i_itemSelected != i ? o_shownItems[i + i_iconIdx].t_texture : o_shownItems[i + i_iconIdx].t_textureGlow;
						if( t == null )
							t = o_shownItems[i + i_iconIdx].t_texture;
						if( GUI.Button( r, t, "buttonEmpty" ) )
						if( o_shownItems[i + i_iconIdx].b_active )
						{
							// Clicking the icon that is already held in the current icon deselects
							// it; any other icon becomes the selection and clears the current
							// item.
							if( properties.o_currentIcon.typeName == o_shownItems[i + i_iconIdx].typeName )
							{
								i_itemSelected = -1;
								properties.o_currentIcon.Clear();
								i_itemIdx = 0;
							}
							else
							{
								i_itemSelected = i;
								properties.o_currentIcon.SetProperties( o_shownItems[i + i_iconIdx].GetProperties() );
								properties.o_currentItem.Clear();
								i_itemIdx = i + i_iconIdx;
							}
						}
						else
						{
							s =  dictionary.GetWord( "M_Attention", profile.language, 2 ) + ";" + dictionary.GetWord( "M_NotEnoughMoney", profile.language, 3 );
							go_tutorial.SendMessage( "InitAttention", s );
						}
						// The info window and buy button appear only in the stable and only for
						// the highlighted slot, so at most one is drawn per frame.
						if( profile.currentBuilding == "Stable" && i_itemSelected == i )
						{
							GetItemDescription( o_shownItems[i + i_iconIdx] );
				
							if( o_shownItems[i + i_iconIdx].type == "Colt" )
							{
								GUI.BeginGroup( new Rect( i_width/2 - 263, i_height/2-220, 366, 300 ) );
								guiGlobal.InfoWindowHorse2( new Rect( 0, 0, 366, 230 ), s_description, o_shownItems[i + i_iconIdx].t_texture );
								if( GUI.Button( new Rect( 0, 240, 120, 60 ), s_btnBuy, "buyButton" ) )
								{
									i_itemSelected = -1;
									BuyItem( properties.o_currentIcon );
								}
								GUI.EndGroup();
							}
							else if( s_itemType != "Bucket" )
							{
								GUI.BeginGroup( new Rect( i_width * 0.53f, i_height * 0.17f + 80, 366, 270 ) );
								guiGlobal.InfoWindow3( new Rect( 0, 0, 366, 200 ), s_description );
								if( GUI.Button( new Rect( 246, 210, 120, 60 ), s_btnBuy, "buyButton" ) )
								{
									i_itemSelected = -1;
									BuyItem( properties.o_currentIcon );
								}
								GUI.EndGroup();
							}
							else
							{
								GUI.BeginGroup( new Rect( i_width * 0.03f, i_height * 0.17f + 80, 366, 270 ) );
								guiGlobal.InfoWindow3( new Rect( 0, 0, 366, 200 ), s_description );
								if( GUI.Button( new Rect( 0, 210, 120, 60 ), s_btnBuy, "buyButton" ) )
								{
									i_itemSelected = -1;
									BuyItem( properties.o_currentIcon );
								}
								GUI.EndGroup();
							}
						}
					}
					
					// Next is enabled while at least one item lies beyond the current page of
					// three: with 5 items the page start can reach 2, showing items 2, 3 and 4.
					GUI.enabled = i_iconIdx < o_shownItems.Count - 3;
					if( GUI.Button( new Rect( v_iconPosition[4].x + v_iconOffset.x, v_iconPosition[4].y + v_iconOffset.y, 64, 64 ), string.Empty, "buttonNext" ) )
					{
						i_iconIdx++;
						i_itemSelected = -1;
						properties.o_currentIcon.Clear();
						i_itemIdx = 0;
					}
					GUI.enabled = true;
					// The full-screen invisible button is drawn after the other controls, so they
					// handle their own clicks first and a click on empty space only clears the
					// selection.
					if( i_itemSelected != -1 && GUI.Button( new Rect( 0, 0, i_width, i_height ), string.Empty, "buttonEmpty" ) ) 
					{
						i_itemSelected = -1;
						properties.o_currentIcon.Clear();
						i_itemIdx = 0;
					}	
				}
			}
		}
	}
	
	/// <summary>
	/// Removes the placeholder entries for free stable boxes that Start or BuyItem added.
	/// </summary>
	public virtual void OnDisable()
	{
		MakeEmptyBox( false );
	}
	
	public virtual void GetItemDescription( Item ao_item )
	{
		if( ao_item.type == "Colt" )
		{
			s_description[0] = dictionary.GetWord( "M_Info", profile.language, 2 );
			s_description[1] = dictionary.GetWord( "M_Level", profile.language, 2 ) + ": " + ao_item.level;
			s_description[2] = dictionary.GetWord( "M_Price", profile.language, 2 ) + ": " + ao_item.gold;
			s_description[3] = dictionary.GetWord( ao_item.superHorseType, profile.language, 3 ) + "\n";
		}
		else
		{
			s_description[0] = dictionary.GetWord( "M_Info", profile.language, 2 );
			s_description[1] = dictionary.GetWord( "M_Level", profile.language, 2 ) + ": " + ao_item.level;
			s_description[2] = dictionary.GetWord( "M_Price", profile.language, 2 ) + ": " + ao_item.gold;
			s_description[3] = dictionary.GetWord( "M_Strength", profile.language, 2 ) + ": " + ao_item.strength + "\n";
			s_description[3] += dictionary.GetWord( "M_Speed", profile.language, 2 ) + ": " + ao_item.speed + "\n";
			s_description[3] += dictionary.GetWord( "M_Stamina", profile.language, 2 ) + ": " + ao_item.stamina + "\n";
			// Regeneration is shown as a percentage above 100: for example a relaxRegeneration of
			// 20000 gives 20000/1000 + 100 = 120%.
			s_description[3] += dictionary.GetWord( "M_Relax", profile.language, 2 ) + ": " + (ao_item.relaxRegeneration/1000 + 100) + "%";
			s_description[4] = dictionary.GetWord( "M_Dexterity", profile.language, 2 ) + ": " + ao_item.dexterity + "\n";
			s_description[4] += dictionary.GetWord( "M_Reflex", profile.language, 2 ) + ": " + ao_item.reflex + "\n";
			s_description[4] += dictionary.GetWord( "M_Intelligence", profile.language, 2 ) + ": " + ao_item.intelligence + "\n";
			s_description[4] += dictionary.GetWord( "M_Mood", profile.language, 2 ) + ": " + (ao_item.moodRegeneration/1000 + 100) + "%";
		}
	}
	
	/// <summary>
	/// Reloads items from the inventory and redraws the current list after a short delay.
	/// </summary>
	public virtual void RefreshFromTimedItem()
	{
		LoadIcons();
		StartCoroutine( Refresh ( i_showType ) );
	}
	
	/// <summary>
	/// i_showType is set at once, so OnGUI switches toggle style immediately, while the list itself
	/// is rebuilt 0.5 seconds later.
	/// </summary>
	public virtual IEnumerator  Refresh( int ai_type )
	{    
		i_showType = ai_type;
		yield return new WaitForSeconds( 0.5f );
		ShowIcons( ai_type );
		SetIconActiveFlag();
	}
	
	/// <summary>
	/// Centres the icon arc on the mouse, flipping the y axis from input coordinates (origin
	/// bottom-left) to GUI coordinates (origin top-left).
	/// </summary>
	public virtual void SetIconOffset( string as_itemType )
	{
		Vector2 v = new Vector2();
		v = new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y );
		// Mortar and Anvil arcs move only while SetIconPosition has enabled it, placed 100 left of
		// and 200 above the mouse; otherwise the old centre is kept.
		if( as_itemType == "Mortar" || as_itemType == "Anvil" )
		{
		    if( b_manufacturerPosition )
				v_iconOffset = new Vector2( v.x - 100, v.y - 200 );
		    else
				return;
		}
		else
		    v_iconOffset = v;
		
		// Dividing by the GUI scale matches the scaled drawing: with a scale of 0.5 a mouse x of
		// 300 becomes an offset of 600.
		if( @global.b_screenScaleMod )
			v_iconOffset *= (1/@global.f_screenScale);
	}
	
	/// <summary>
	/// Reloads the items and shows the first page with nothing selected; the item type is only
	/// changed while the panel is open.
	/// </summary>
	public virtual void ItemRefresh( string as_itemType )
	{
		LoadIcons();
		
		if( b_shop )
		    s_itemType = as_itemType;
		i_iconIdx = 0;
		i_itemSelected = -1;
		ShowIcons( i_showType );
		SetIconActiveFlag();
	}
	
	/// <summary>
	/// Marks free stable boxes with a placeholder entry in horsesProperties slots 1 to 12 so they
	/// can be shown as empty boxes. Any old placeholders are cleared first, then as many empty
	/// slots as there are free boxes are filled in slot order: with 4 boxes and 2 horses the first
	/// two empty slots are marked.
	/// </summary>
	public virtual void MakeEmptyBox( bool ab_make )
	{
		int i_empty;
		int i = 0;
		int j;
		if( ab_make && properties.i_boxNumber > properties.horseNumber )
		{
			for( j = 1; j <= 12; j++ )
				if( profile.horsesProperties[j] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
					profile.horsesProperties[j] = string.Empty;
			
			i_empty = properties.i_boxNumber - properties.horseNumber;
			while( i_empty > 0 && i <= 12 )
			{
				i++;
				if( profile.horsesProperties[i] == string.Empty )
				{
					profile.horsesProperties[i] = "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,";
					i_empty--;
				}	
			}
		}
		// Passing false only removes the placeholders.
		if( !ab_make )
		{
			for( j = 1; j <= 12; j++ )
				if( profile.horsesProperties[j] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
					profile.horsesProperties[j] = string.Empty;
		}
	}
	
	/// <summary>
	/// Each inventory entry is a comma-separated record: field 4 is the building that sells it and
	/// field 7 is a semicolon list whose first element becomes the item's collider name.
	/// </summary>
	public virtual void LoadIcons()
	{
		string[] s_tmp;
		Item item = null;
		o_items.Clear();
		string[] s_items;
		foreach( string s in properties.s_itemInventory )
		{
			s_tmp = s.Split( ","[0] );
			if( s_tmp[4] == profile.currentBuilding )
			{
				item = new Item();
				item.SetProperties( s );
				// Icons are loaded from Resources as an "_off" normal texture and an "_on" glow
				// texture.
				item.t_texture = Resources.Load( "Icons/" + item.icon + "_off" ) as Texture;
				item.t_textureGlow = Resources.Load( "Icons/" + item.icon + "_on" ) as Texture;
				item.b_active = profile.money >= item.gold;
				
				s_items = s_tmp[7].Split( ";"[0] );
				item.s_collider = s_items[0];
			
				o_items.Add( item );
			}
		}
	}
	
	/// <summary>
	/// Builds o_shownItems for the given mode from o_items, then refreshes the affordability flags.
	/// </summary>
	public virtual void ShowIcons( int ai_type )
	{
		ArrayList o_mainIngredients = new ArrayList();
		string s_itemTypeName;
		// Maps the item type to the type-name prefix to list: Anvil lists Metal, Mortar lists
		// Herb, FeederGranary lists Hay, and any other type lists its own name.
		switch( s_itemType )
		{
		case "Anvil" :
			o_mainIngredients.Add( "Metal" );
			break;
		case "Mortar" :
			o_mainIngredients.Add( "Herb" );
			break;
		case "Drug" :
			o_mainIngredients.Add( "Drug" );
			break;
		case "FeederGranary" :
			o_mainIngredients.Add( "Hay" );
			break;
		default :
			o_mainIngredients.Add( s_itemType );
			break;	
		}
		
		o_shownItems.Clear();
		if( ai_type == 0 )
		{
			if( b_shop )
				s_itemType = "Colt";
			
			// Mode 0 shows level 1 colts, plus level 2 colts only when the stable level is exactly
			// 5.
			foreach( Item o_item in o_items )
				if( ( o_item.type == "Colt" && o_item.level == 1 || o_item.type == "Colt" && o_item.level == 2 && properties.stableLevel == 5 ) )
				{
					o_shownItems.Add( o_item );
					continue;
				}
		}
		if( ai_type == 1 )
		{
			foreach( Item o_item in o_items )
			{
				s_itemTypeName = o_item.typeName;
				// Modes 1 and 2 apply the same filter: a non-colt item is shown when its type name
				// without the last two characters matches the prefix, as "Herb03" gives "Herb",
				// and the current box's horse record does not already contain that type name.
				if( o_item.type != "Colt" && !profile.horsesProperties[properties.boxIdx].Contains( o_item.typeName ) && 
				o_mainIngredients.Contains( s_itemTypeName.Substring( 0, s_itemTypeName.Length - 2 ) ) )
				{
					o_shownItems.Add( o_item );
					continue;
				}	
			}
		}
		if( ai_type == 2 )
		{
			foreach( Item o_item in o_items )
			{
				s_itemTypeName = o_item.typeName;
				if( o_item.type != "Colt" && !profile.horsesProperties[properties.boxIdx].Contains( o_item.typeName ) && 
				o_mainIngredients.Contains( s_itemTypeName.Substring( 0, s_itemTypeName.Length - 2 ) ) )
				{
					o_shownItems.Add( o_item );
					continue;
				}	
			}
		}
		SetIconActiveFlag();
	}

	/// <summary>
	/// Buys the given item and returns whether anything was bought. Colts go through BuyHorse;
	/// items with a zero counter that are not Herb or Metal are added through the profile; anything
	/// else is treated as a crafting ingredient.
	/// </summary>
	public virtual bool BuyItem( Item ao_item )
	{
		bool b_action = false;
		bool b_buy;
		if( ao_item.type == "Colt" )
		{
			string s_colt = ao_item.typeName;
			// A successful colt purchase pays, removes the colt from inventory, refreshes the
			// horse selection, removes the entry at i_itemIdx and closes the panel. Free boxes are
			// marked again afterwards whether or not the purchase succeeded.
			b_action = b_buy = BuyHorse( ao_item );
		    if( b_buy )
		    {
		        profile.ModifyMoney( -ao_item.gold );
		        properties.RemoveInventoryItem(s_colt);
		        sc_horseSelect.GetActualHorse();
		        o_shownItems.RemoveAt( i_itemIdx );
		        SetShop( false );
				AudioClip a_good = Resources.Load( "Sound/FXGUI/Good_1" ) as AudioClip;
				AudioSource.PlayClipAtPoint( a_good, transform.position, profile.f_soundVolume );
		    }
		    if( properties.i_boxNumber > properties.horseNumber && profile.currentBuilding == "Stable" )
		        MakeEmptyBox( true );

			@global.b_panelOpen = false;
		}
		else if( ao_item.counter == 0 && !ao_item.typeName.StartsWith( "Herb" ) &&  !ao_item.typeName.StartsWith( "Metal" ) )
		{		
			// The item is paid for only when AddItem accepts it.
			b_action = b_buy = properties.AddItem( ao_item );

			if( b_buy )
			{
			    // A price of -1 means nothing is paid and the manufacturer is re-initialised;
			    // Drug01 and Mood items stay in the inventory and the shop list after purchase.
			    if( ao_item.gold != -1 )
			    {
					profile.ModifyMoney( -ao_item.gold );
			       	if( ao_item.typeName != "Drug01" && !ao_item.typeName.StartsWith( "Mood" ) )
					{
						properties.RemoveInventoryItem(ao_item.typeName);
						o_shownItems.RemoveAt( i_itemIdx );
					}
			    }
				else
			    	go_manufacturer.SendMessage( "Init" );
			    
				// Drugs start an eating or drinking animation on the horse, chosen by the collider
				// name read from inventory field 7.
				if( ao_item.typeName.StartsWith( "Drug" ) )
				{
					if( ao_item.s_collider == "Feeder" )
						properties.g_horse.SendMessage( "SetNextAnim", "IdleEat1" );
					if( ao_item.s_collider == "Blotter" )
						properties.g_horse.SendMessage( "SetNextAnim", "IdleDrink1" );
				}
				
 				mouseCursor.SetCursor( "DefaultCursor_icon" );
				properties.o_currentIcon.Clear();
			}
			sc_horseSelect.ShowHorseItems();
		}
		else
		{
			// Ingredients are paid for and removed, then handed to the manufacturer by type name;
			// this branch does not check the money itself.
			profile.ModifyMoney( -ao_item.gold );
	        properties.RemoveInventoryItem(ao_item.typeName);
			o_shownItems.RemoveAt( i_itemIdx );
			go_manufacturer.SendMessage( "AddComponent", ao_item.typeName );
			 
			mouseCursor.SetCursor( "DefaultCursor_icon" );
			properties.o_currentIcon.Clear();
				
			AudioClip a_good = Resources.Load( "Sound/FXGUI/Good_1" ) as AudioClip;
			AudioSource.PlayClipAtPoint( a_good, transform.position, profile.f_soundVolume );
			
			SetIconActiveFlag();
			b_action = true;
		}
			
		return b_action;
	}
	
	/// <summary>
	/// Places a bought colt in the current box if the player can afford it. It picks a random
	/// unused localized name, fills in default items, mood and coat, writes the record into
	/// horsesProperties at boxIdx and counts one more horse; money is deducted by the caller.
	/// </summary>
	public virtual bool BuyHorse( Item ao_horse )
	{
		bool b_action = false;
		int i_tmp;
		string s_tmp = null;
		string s_horseName = null;
		if( ao_horse.gold <= profile.money )
		{
			// Random.Range with integers excludes the maximum, so 0 to 29; prefixing "0" and
			// keeping the last two characters zero-pads it, as 7 becomes "07" and 15 becomes "015"
			// then "15".
			i_tmp = Random.Range( 0, 30 );
			s_tmp = "0" +  i_tmp;
			s_tmp = s_tmp.Substring( s_tmp.Length - 2, 2 );
			s_horseName = dictionary.GetWord( "HorseName" + s_tmp , profile.language, 2 );
		    // Keeps drawing names until GetSameHorseName reports no horse already uses it.
		    while( properties.GetSameHorseName( s_horseName ) )
			{
				i_tmp = Random.Range( 0, 30 );
				s_tmp = "0" +  i_tmp;
				s_tmp = s_tmp.Substring( s_tmp.Length - 2, 2 );
				s_horseName = dictionary.GetWord( "HorseName" + s_tmp , profile.language, 2 );
			}

			ao_horse.typeName = s_horseName;
			ao_horse.items = ao_horse.tempData + ";Blotter00;Feeder00;Bucket00;Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00";
			// Mood is drawn from 70 to 90 and multiplied by 100000, and the coat material suffix
			// ranges from 1 to 5.
			ao_horse.mood = Random.Range( 70, 91 ) * 100000;
			ao_horse.tempData = string.Empty;
			ao_horse.icon = string.Empty;
			ao_horse.material = "Superhorse00Diff0" + Random.Range( 1, 6 );
			profile.horsesProperties[properties.boxIdx] = ao_horse.GetProperties();
			properties.horseNumber++;
			
			b_action = true;
			go_horseSelect.SendMessage( "ShowEmptyBoxCollider", properties.boxIdx );
		}
		return b_action;
	}
	
	/// <summary>
	/// Recomputes affordability for all loaded items; shown items share the same objects, so their
	/// icons update too.
	/// </summary>
	public virtual void SetIconActiveFlag()
	{
		foreach( Item item in o_items )
			item.b_active = profile.money >= item.gold;
	}
	
	/// <summary>
	/// Every change of the open state goes through Init so the horse, manufacturer and cursor stay
	/// in step with b_shop.
	/// </summary>
	public virtual void SetShop( bool ab_value )
	{
		b_shop = ab_value;
		Init();
	}
	
	/// <summary>
	/// Stores the item object whose renderer Init turns back on and releases when the panel next
	/// opens.
	/// </summary>
	public virtual void RegisterItem( GameObject ago_item )
	{
		go_horseItem = ago_item;
	}
	
	/// <summary>
	/// Resets the panel for the current open state: opening reloads the list for the building
	/// (colts in a stable without a horse, Mortar ingredients in the Granary, Anvil ingredients at
	/// the Blacksmith), and closing clears the current icon, item and cursor.
	/// </summary>
	public virtual void Init()
	{
		string s_attention;

		s_itemType = string.Empty;
		if( properties.g_horse != null )
			properties.g_horse.SendMessage( "SetShop", b_shop );
		if( b_shop )
		{
			if( go_manufacturer != null )
				go_manufacturer.SendMessage( "Init", SendMessageOptions.DontRequireReceiver );
			if( go_horseItem != null )
			{
				mouseCursor.SetCursor( "DefaultCursor_icon" );
				go_horseItem.renderer.enabled = true;
				go_horseItem = null;
			}
			
			if( profile.currentBuilding == "Stable" && properties.g_horse == null )
				ItemRefresh( "Colt" );
			if( profile.currentBuilding == "Granary" )
			{
				ItemRefresh( "Mortar" );
				// The Granary needs at least three ingredients listed; with fewer it shows a
				// warning and closes the panel again through SetShop(false), which re-enters Init
				// with b_shop false.
				if( o_shownItems.Count < 3 )
				{
					s_attention = dictionary.GetWord( "M_Attention", profile.language, 2 ) + ";" + 
					dictionary.GetWord( "M_NotEnoughIngredients", profile.language, 3 );
					go_tutorial.SendMessage( "InitAttention", s_attention );
					
					SetShop( false );
					if( go_manufacturer != null )
						go_manufacturer.SendMessage( "ShopOff", SendMessageOptions.DontRequireReceiver );
				}
			}
			if( profile.currentBuilding == "Blacksmith" )
				ItemRefresh( "Anvil" );

		}
		if( !b_shop )
		{	
			mouseCursor.SetCursor( "DefaultCursor_icon" );
			properties.o_currentIcon.Clear();
			properties.o_currentItem.Clear();
		}
	}

	/// <summary>
	/// Returns ai_piece points spread evenly from the start angle to the end angle, both included,
	/// on a circle of the given radius around the origin.
	/// </summary>
	public virtual Vector2[] IconPositions( float af_radius, float af_fromAngle, float af_toAngle, int ai_piece )
	{
		float f_start;
		float f_difference;
		
		
		Vector2[] v_tmp = null;
		
		v_tmp = new Vector2[ai_piece];
		f_start = af_fromAngle;
		// For example 270 to 450 with 5 points gives a step of 45, so angles 270, 315, 360, 405
		// and 450; since GUI y grows downward, 270 degrees with radius 130 lands at (0, -130),
		// above the centre.
		f_difference = ( af_toAngle - af_fromAngle ) / ( ai_piece - 1 );
		for( int i = 0; i < ai_piece; i++ )
		{
			v_tmp[i].x = Mathf.Cos( f_start * Mathf.Deg2Rad ) * af_radius;
			v_tmp[i].y = Mathf.Sin( f_start * Mathf.Deg2Rad ) * af_radius;
			f_start += f_difference;
		}
		return v_tmp;
	}
	
	/// <summary>
	/// Shows or hides all of this script's GUI.
	/// </summary>
	public virtual void SetShopIcon( bool ab_value )
	{
		b_gui = ab_value;
	}
		
	/// <summary>
	/// Enables the mouse-following arc for Mortar and Anvil in SetIconOffset.
	/// </summary>
	public virtual void SetIconPosition( bool ab_value )
	{
		b_manufacturerPosition = ab_value;
	}
	
	public virtual void Main() 
	{
		
	}
}
