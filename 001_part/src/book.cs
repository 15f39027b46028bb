/*
 * Shows a recipe book for the Granary (Herb) or Blacksmith (Metal) building. Clicking the object
 * opens the book. Each page shows one recipe, and an unlocked recipe shows its three component
 * icons and six stat values. Opening runs a coroutine that plays the parent's building animation
 * and then the book's own "Open" animation. Only after that does it set b_gui, so WindowFunction
 * draws nothing until the animations finish. Buying a recipe charges money and records it in the
 * profile. Cancelling, or not having enough gold, runs the same coroutine in reverse and clears
 * b_gui, b_gui2 and global.b_panelOpen at the end.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class book : MonoBehaviour
{
	//object variables
	private GameObject prof; 
	private profile properties;
	
	/// <summary>
	/// Current alpha of the book window, moved toward 0 or 1 once per WindowFunction call according
	/// to i_bookFadeDirection (1 opens, -1 closes).
	/// </summary>
	private float f_bookAlpha = 0;
	private int i_bookFadeDirection = -1;
	private float f_deltaAlpha = 0;

	//book variables
	private int i_page;
	/// <summary>
	/// Counts the pages that LoadPages added, and bounds the Next button; LoadPages never resets
	/// it.
	/// </summary>
	private int i_maxPage;
	
	private bool b_showPage = false;
	private bool b_turnOff = false;
	private bool b_changeDown = false;
	private bool b_changeUp = false;
	
	/// <summary>
	/// Holds raw recipe records taken from properties.s_herbCombination, in 1-based page order
	/// (page N is element N-1).
	/// </summary>
	private UnityScript.Lang.Array s_pages = new UnityScript.Lang.Array();
	/// <summary>
	/// Record of the page on screen; BuyMixture is passed this exact string.
	/// </summary>
	private string s_text = string.Empty;
	private bool b_showBook = false; //show big book
	
	private GameObject go_parent;
	private GameObject go_stone;
	/// <summary>
	/// Becomes true only after the opening animations end; WindowFunction draws nothing until then.
	/// </summary>
	private bool b_gui = false;
	/// <summary>
	/// True when the current page's recipe is already owned; it switches the lower half between the
	/// price/buy view and the info text.
	/// </summary>
	private bool b_buy = false;
	private int i_recipePrice;
	
	private GameObject go_tutorial;
	
	private string s_windowLabel;
	private int i_buildingLevel;
	
	private int i_strength;
	private int i_speed;
	private int i_stamina;
	private int i_dexterity;
	private int i_reflex;
	private int i_intelligence;
	
	private string s_description;
	private string s_descriptionData;
	
	private Texture t_component1;
	private Texture t_component2;
	private Texture t_component3;
	
	private string s_questionLabel;
	private string s_infoLabel;
	
	public GameObject go_camera;
	
	/// <summary>
	/// Turned on by OnMouseDown so that OnGUI starts drawing, and turned off at the very end of the
	/// closing coroutine.
	/// </summary>
	private bool b_gui2 = false;
	public GUISkin skin;
	
	/// <summary>
	/// Blocks OK and Cancel once one of them has started the closing sequence, so a second click
	/// during the one-second close delay cannot start another ShowBook coroutine.
	/// </summary>
	private bool b_okCancelClicked = false;
	
	public Texture t_unknownIcon;
	public Texture t_horizontalBar;
	
	private int i_width;
	private int i_height;
	
	public virtual void Start ()
	{
		// Layout size used for the full-screen window and for centring; the global scale mode
		// swaps in its own logical size.
		i_width = Screen.width;
		i_height = Screen.height;
		
		if (global.b_screenScaleMod)
		{
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		go_tutorial = GameObject.Find("Tutorial");
		
		// Sets the level that LoadPages compares against each recipe's required level; any other
		// building leaves it at 0.
		if (profile.currentBuilding == "Granary")
		{
			i_buildingLevel = properties.granaryLevel;
		}
		
		if (profile.currentBuilding == "Blacksmith")
		{
			i_buildingLevel = properties.blacksmithLevel;
		}
		
		i_page = 1;
		LoadPages();
		
		// Six stat names, one per line, that line up row by row with the six values GetPage puts
		// into s_descriptionData.
		s_description = dictionary.GetWord("M_Strength", profile.language, 2) + ":\n";
		s_description += dictionary.GetWord("M_Speed", profile.language, 2) + ":\n";
		s_description += dictionary.GetWord("M_Stamina", profile.language, 2) + ":\n";
		s_description += dictionary.GetWord("M_Dexterity", profile.language, 2) + ":\n";
		s_description += dictionary.GetWord("M_Reflex", profile.language, 2) + ":\n";
		s_description += dictionary.GetWord("M_Intelligence", profile.language, 2) + ":";
	}
	
	public virtual void OnGUI ()
	{
		if (b_gui2)
		{
			if (global.b_screenScaleMod)
			{
				// Scales the whole GUI from the top-left corner so that the logical i_width by
				// i_height layout fits the real screen.
				GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0, 0));
			}
			
			GUI.skin = skin;
			GUI.depth = 1;
			GUI.Window(1, new Rect(0, 0, i_width, i_height), WindowFunction, string.Empty);
		}
	}
	
	public virtual void OnMouseDown ()
	{
		// Ignores the click while any other panel has global.b_panelOpen set.
		if (global.b_panelOpen == true) return;
		
		b_gui2 = true;
		mouseCursor.SetCursor ("DefaultCursor_icon");
		
		//clear cards if they are set
		properties.o_currentIcon.Clear();
		properties.o_currentItem.Clear();
		
		//show book to user
		StartBook();
	}
	
	//main gui function
	public virtual void WindowFunction (int windowID)
	{
		if (profile.b_hiRes && b_gui == true)
		{
		
			// On tall screens the 610-wide group is centred in the height minus 128. For example,
			// with a height of 768 the top is (768-128)/2 - 296 = 24; smaller screens use height/2
			// - 306.
			if (i_height >= 768) GUI.BeginGroup(new Rect(i_width / 2 - 610 / 2, (i_height - 128) / 2 - 592 / 2, 610, 595));
			else GUI.BeginGroup(new Rect(i_width / 2 - 610 / 2, i_height / 2 - 612 / 2, 610, 595));
			
			guiGlobal.SetAlpha(f_bookAlpha);
			
			if (i_bookFadeDirection == 1) f_bookAlpha = guiGlobal.Fade(i_bookFadeDirection, 1, f_bookAlpha, 2.0f);
			if (i_bookFadeDirection == -1) f_bookAlpha = guiGlobal.Fade(i_bookFadeDirection, 0, f_bookAlpha, 2.0f);
			
			GUI.Box(new Rect(0, 27, 610, 568), string.Empty , "boxGreenNoAlpha");
			
			GUI.Label(new Rect(190, 0, 230, 70), s_windowLabel , "labelUpgrade40YellowCenterFrame");
			
			//components
			GUI.Label(new Rect(20, 60, 200, 200), t_component1 , "labelNull");
			GUI.Label(new Rect(205, 60, 200, 200), t_component2 , "labelNull");
			GUI.Label(new Rect(390, 60, 200, 200), t_component3 , "labelNull");
			
			//lines
			GUI.Label(new Rect(30, 279, 550, 2), t_horizontalBar , "labelNull");
			GUI.Label(new Rect(30, 477, 550, 2), t_horizontalBar , "labelNull");
			
			//description text
			GUI.Label(new Rect(410, 302, 120, 150), s_description , "label14Yellow");
			GUI.Label(new Rect(528, 302, 30, 150), s_descriptionData , "label14YellowRight");
			
			//cancel button
			if (GUI.Button (new Rect(349, 498, 64, 64), string.Empty, "buttonCancel") && !b_okCancelClicked)
			{
				b_okCancelClicked = true;
				
				i_bookFadeDirection = -1;
				StartCoroutine(ShowBook(-1));
			}
			
			//previous button
			GUI.enabled = (i_page > 1);
				if (GUI.Button (new Rect(39, 498, 64, 64), string.Empty, "buttonPrev") ) ChangePage(-1);
			GUI.enabled = true;
	
			//next button
			GUI.enabled = (i_page < i_maxPage);
				if (GUI.Button (new Rect(197, 498, 64, 64), string.Empty, "buttonNext") ) ChangePage(1);
			GUI.enabled = true;
			
			if (!b_buy)
			{
				GUI.Label(new Rect(41, 301, 350, 80), s_questionLabel, "labelUpgrade30Yellow");
				
				//price
				GUI.Label(new Rect(75, 400, 350, 72), string.Empty + i_recipePrice + " " + dictionary.GetWord("M_Gold", profile.language, 2), "labelUpgrade60Red");
				
				//buy button
				if (GUI.Button (new Rect(507, 498, 64, 64), string.Empty, "buttonOK") && !b_okCancelClicked) BuyMixture(s_text);
			}
			else GUI.Label(new Rect(41, 301, 350, 210), s_infoLabel, "labelUpgrade30Yellow");
			
			GUI.EndGroup();
			
			//catch mouse clicks
			if (GUI.Button (new Rect(0, 0, i_width, i_height), string.Empty, "buttonNull") )
			{
			}
		}
	}
	
	public virtual void WindowFunction2 (int windowID)
	{
	}
	
	/// <summary>
	/// Fills in the page first, so the window has its content when b_gui turns on, and then starts
	/// the opening coroutine.
	/// </summary>
	public virtual void StartBook ()
	{
		GetPage(i_page);
		
		i_bookFadeDirection = 1;
		StartCoroutine(ShowBook(i_bookFadeDirection));
		
		// Re-arms OK and Cancel, because the last close left this flag set.
		b_okCancelClicked = false;
	}
	
	//book open-close animation
	public virtual System.Collections.IEnumerator ShowBook (int ai_fadeDirection)
	{
		// Opening order: the parent building animation, then the book's "Open" animation, then the
		// GUI and blur. Each step waits for the full length of its clip.
		if (ai_fadeDirection == 1) //book is opening to player
		{
			//open stone if some animation is playing on it
			if (profile.currentBuilding == "Granary")
			{
				transform.parent.animation.Play ("GranaryBookOpen");
				yield return new WaitForSeconds (transform.parent.animation["GranaryBookOpen"].length);
			}
			
			//open stone if some animation is playing on it
			if (profile.currentBuilding == "Blacksmith")
			{
				transform.parent.animation.Play ("SmithBookOpen");
				yield return new WaitForSeconds (transform.parent.animation["SmithBookOpen"].length);
			}
			
			//playing stone animation
			animation.Play("Open");
			yield return new WaitForSeconds (animation["Open"].length);
			
			//show gui
			b_gui = true;
			global.b_panelOpen = true;
			
			if (go_camera != null) SwitchBlur(true);
		}
		
		if (ai_fadeDirection == -1) //book is closing
		{
			//delay before book animation
			yield return new WaitForSeconds (1);
			
			if (go_camera != null) SwitchBlur(false);
			
			//playing stone animation
			animation.Play("Close");
			yield return new WaitForSeconds (animation["Close"].length);
			
			//close stone if some animation is playing on it
			if (profile.currentBuilding == "Granary")
			{
				transform.parent.animation.Play ("GranaryBookClose");
				yield return new WaitForSeconds (transform.parent.animation["GranaryBookClose"].length);
			}
			
			//close stone if some animation is playing on it
			if (profile.currentBuilding == "Blacksmith")
			{
				transform.parent.animation.Play ("SmithBookClose");
				yield return new WaitForSeconds (transform.parent.animation["SmithBookClose"].length);
			}
			
			// Released only after every close animation has finished, so other panels stay blocked
			// for the whole closing sequence.
			global.b_panelOpen = false;
			b_gui = false;
			b_gui2 = false;
		}
	}
	
	//pages initialization based on building and player progress
	public virtual void LoadPages ()
	{
		// Records are comma-separated. Fields 0 to 2 name the components and field 3 names the
		// resulting item.
		s_pages.Clear();
		
		int li_level = 0;
		
		string ls_building = null;
		string[] ls;
		
		if (profile.currentBuilding == "Granary")
		{
			s_questionLabel = dictionary.GetWord("M_ResearchDrugQuestion", profile.language, 3);
			ls_building = "Herb";
		}
		
		if (profile.currentBuilding == "Blacksmith")
		{
			s_questionLabel = dictionary.GetWord("M_ResearchShoeQuestion", profile.language, 3);
			ls_building = "Metal";
		}
		
		// Keeps only the records whose prefix matches the building and whose item "level" is at or
		// below i_buildingLevel. For example, a level 2 Granary lists Herb recipes of level 0, 1
		// and 2.
		foreach (string s in properties.s_herbCombination)
		{
			if (s.StartsWith(ls_building))
			{
				// ","[0] is the char ',' used as the split separator.
				ls = s.Split(","[0]);
				li_level = UnityScript.Lang.UnityBuiltins.parseInt(properties.GetItemProperty(ls[3], "level"));
				
				if (i_buildingLevel >= li_level)
				{
					s_pages.Add(s);
					i_maxPage++;
				}
			}
		}
	}
	
	//switching book pages
	public virtual void ChangePage (int ai_direction)
	{
		i_page += ai_direction;
		GetPage(i_page);
	}
	
	//main page function
	public virtual void GetPage (int ai_page)
	{
		string[] ls = null;
		string[] ls_item = null;
		
		s_text = string.Empty;
		// Converts the 1-based page number to a list index; it needs at least one loaded page.
		s_text = (string)s_pages[ai_page-1];
		
		i_recipePrice = 0;
		// Ownership is decided before the item fields are read, because it chooses between the
		// price view and the stat view below.
		b_buy = GetRecipeStatus(s_text);
		
		ls = s_text.Split(","[0]);
		ls_item = properties.GetItemProperties(ls[3]);
		
		if (!b_buy)
		{
			// The price is three times item field 5; for example, a field value of 40 gives 120
			// gold.
			i_recipePrice = (UnityScript.Lang.UnityBuiltins.parseInt(ls_item[5]) * 3); //money reword * 3
			LoadComponentsIcon("Unknown");
			
			// A recipe that is not owned hides its stats as six "?" rows that match the six stat
			// name rows.
			s_descriptionData = "?\n";
			s_descriptionData += "?\n";
			s_descriptionData += "?\n";
			s_descriptionData += "?\n";
			s_descriptionData += "?\n";
			s_descriptionData += "?\n";
		}
		else
		{
			LoadComponentsIcon(s_text);
			
			// Item fields 15 to 19 and 22 give the six values shown beside Strength, Speed,
			// Stamina, Dexterity, Reflex and Intelligence.
			s_descriptionData = ls_item[15] + "\n";
			s_descriptionData += ls_item[16] + "\n";
			s_descriptionData += ls_item[17] + "\n";
			s_descriptionData += ls_item[18] + "\n";
			s_descriptionData += ls_item[19] + "\n";
			s_descriptionData += ls_item[22] + "\n";
		}
		
		// Both buildings look up the same key, "M_" followed by the item name from field 3.
		if (profile.currentBuilding == "Granary") s_infoLabel = dictionary.GetWord("M_" + ls[3], profile.language, 3);
		if (profile.currentBuilding == "Blacksmith") s_infoLabel = dictionary.GetWord("M_" + ls[3], profile.language, 3);
		
		s_windowLabel = dictionary.GetWord("M_Page", profile.language, 2) + " " + ai_page;
	}
	
	//check for mixture in disk
	public virtual bool GetRecipeStatus (string as_mixture)
	{
		bool lb_found = false;
		
		//iterate through good mixtures and obtain them
		for (int i=0; i < properties.s_goodMixtures.length && !lb_found; i++)
		{
			if (Equals(properties.s_goodMixtures[i], as_mixture)) lb_found = true;
		}
		
		return lb_found;
	}
	
	//buy mixture
	public virtual void BuyMixture (string as_recipe)
	{
		// A price exactly equal to the player's money is still allowed.
		if (profile.money >= i_recipePrice)
		{
			b_buy = true;
			
			// After the money is taken and the note is added, GetPage recomputes b_buy from
			// properties.s_goodMixtures and rebuilds the icons and stat rows.
			profile.ModifyMoney(-i_recipePrice);
			
			properties.AddMixtureNote(as_recipe);
			GetPage(i_page);
		}
		else
		{
			// Not enough gold closes the book in the same way as Cancel, then asks the Tutorial
			// object to show a "title;message" attention text.
			b_okCancelClicked = true;
			
			i_bookFadeDirection = -1;
			StartCoroutine(ShowBook(-1));
			go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2)+";"+dictionary.GetWord("M_NotEnoughMoney", profile.language, 3));
			go_tutorial.SendMessage("ResetCaller");
		}
	}
	
	public virtual void LoadComponentsIcon (string as_recipe)
	{
		string[] ls;
		// "Unknown" is a sentinel that shows the placeholder icon in all three component slots.
		if (as_recipe == "Unknown")
		{
			t_component1 = t_unknownIcon;
			t_component2 = t_unknownIcon;
			t_component3 = t_unknownIcon;
		}
		else
		{
			ls = as_recipe.Split(","[0]);
			// Each component icon is loaded from Resources as Icons/<component>_icon_off, using
			// the first three fields of the record.
			t_component1 = (Texture)Resources.Load("Icons/" + ls[0] +"_icon_off");
			t_component2 = (Texture)Resources.Load("Icons/" + ls[1] +"_icon_off");
			t_component3 = (Texture)Resources.Load("Icons/" + ls[2] +"_icon_off");
		}
	}
	
	public virtual void SwitchBlur (bool ab_switch)
	{
		// Looks up the camera's BlurEffect by type name and turns it on or off; callers only do
		// this when go_camera is assigned.
		BlurEffect sc_blur = (BlurEffect)go_camera.GetComponent("BlurEffect");
		sc_blur.enabled = ab_switch;
	}
}
