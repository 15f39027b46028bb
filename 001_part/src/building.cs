/*
 * Handles one clickable building in the village scene. Start reads the building's type and level
 * from its parent object's name (for example "Stable2" gives type "Stable" and level 2), loads the
 * localized texts, and looks up the gold price of the next level. A click opens a fading window
 * with enter and upgrade buttons; in tutorial mode the first click shows the tutorial text
 * instead. Entering sends the type to LevelLoader. Upgrading asks the Tutorial object for
 * confirmation, which calls back SetAnswer; Upgrade then charges gold, plays the effects and swaps
 * in the next level's prefab. global.b_panelOpen is shared so that only one building panel is open
 * at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class building : MonoBehaviour
{

	private GameObject prof;
	private profile properties;	
	private string buildingType;	
	private int buildingLevel;
	private GameObject  go_tutorial;	
	private GameObject  go_levelLoader;
	/// <summary>
	/// Target state of the menu; Update moves f_scale toward it, and OnGUI draws the window only
	/// while it is true.
	/// </summary>
	private bool b_gui;
	private int i_x;
	/// <summary>
	/// f_scale is the window alpha, changed by 2 per second, so a full fade takes about half a
	/// second.
	/// </summary>
	private int i_y;	private float f_scale;	
	private int i_windowID;
	private GameObject  go_storyBook;	
	private GUISkin skin;
	private GameObject  go_select;	
	private string s_tutorialText;
	private int i_upgradePrice;
	private bool b_menuArea;
	private string s_label;
	private string s_enter;
	private string s_upgrade;	
	private Rect r_menu;
	private string s_tooltip;
	private bool  b_tooltipEnabled = true;
	private bool  b_clickEnabled = true;
	/// <summary>
	/// Indexed by level 0 to 5, so a level digit above 5 would be out of range for the tooltip.
	/// </summary>
	private string[] s_romanNumbers ;
	/// <summary>
	/// While true (the only horse is a colt and this is not the stable), hover and clicks are
	/// ignored.
	/// </summary>
	private bool b_onlyColt;
	private int i_width;
	private int i_height;

	public virtual void  Start (){
		
		// Used for the full-screen dismiss button; with the scale mod the modded size is used
		// because OnGUI scales the GUI matrix.
		i_width = Screen.width;
		i_height = Screen.height;
		
		if (global.b_screenScaleMod == true) {
			i_width = global.i_modWidth;	
			i_height = global.i_modHeight;	
		}
		
		go_levelLoader = GameObject.Find("LevelLoader");
		prof = GameObject.Find("profile");		
		properties = (profile)prof.GetComponent(typeof(profile));
		go_tutorial = GameObject.Find("Tutorial");
		s_tutorialText = "Empty";
		s_romanNumbers = new string[] { "0.", "I.", "II.", "III.", "IV.", "V." };
		// Drops the last character of the parent's name, so "Well3" becomes "Well"; the level must
		// be a single digit.
		buildingType = transform.parent.gameObject.name.Substring(0, transform.parent.gameObject.name.Length - 1);
		s_enter = dictionary.GetWord("M_Enter", profile.language, 2);		
		s_upgrade = dictionary.GetWord("M_Upgrade", profile.language, 2);
		s_label = dictionary.GetWord("M_" + buildingType, profile.language, 2);
		buildingLevel = int.Parse(transform.parent.gameObject.name.Substring(transform.parent.gameObject.name.Length - 1, 1));
		s_tooltip = dictionary.GetWord("T_" + buildingType, profile.language, 2) + " - " + s_romanNumbers[buildingLevel];		
		
		// Each type gets its own window ID and a fixed 287x185 window placed at fractions of the
		// screen size. An unlisted type keeps ID 0 and an empty rect.
		switch(buildingType){
			case "Stable":
				i_windowID = 6;
				r_menu = new Rect( i_width * 0.61328125f, i_height * 0.17125f, 287, 185);
				break;

			case "Gate":
				i_windowID = 1;
				r_menu = new Rect( i_width * 0.1953125f, i_height * 0.6625f, 287, 185);
				break;
			
			case "Well":
				i_windowID = 2;
				r_menu = new Rect( i_width * 0.38671875f, i_height * 0.2875f, 287, 185);
				break;

			case "Blacksmith":
				i_windowID = 3;
				r_menu = new Rect( i_width * 0.3828125f, i_height * 0.0625f, 287, 185);
				break;

			case "Corral":
				i_windowID = 4;
				r_menu = new Rect( i_width * 0.62109375f, i_height * 0.475f, 287, 185);
				break;

			case "Granary":
				i_windowID = 5;
				r_menu = new Rect( i_width * 0.08203125f, i_height * 0.2125f, 287, 185);
				break;
				
			case "InfoBuilding":
				i_windowID = 7;
				r_menu = new Rect( i_width * 0.296875000f, i_height * 0.4125f, 287, 185);
				// The info building's tooltip carries no level numeral.
				s_tooltip = dictionary.GetWord("T_" + buildingType, profile.language, 2);
				break;			
		}

		transform.parent.gameObject.name = buildingType;
		// The "Select" child is the hover highlight and stays hidden until the mouse enters.
		foreach (Transform child in transform.parent) {
			if (child.name.StartsWith("Select")) {
				go_select = child.gameObject;
				go_select.SetActive(false);
			}
		}
		
		// Reads the "gold" property of the next level's item, such as "Well4" for level 3; at
		// level 5 the price stays 0.
		if (buildingLevel < 5) i_upgradePrice = int.Parse(properties.GetItemProperty(buildingType + (buildingLevel + 1), "gold"));
		
		skin = (GUISkin)Resources.Load("GUI/GUISkinBuilding");
		
		// Checks this object's own name rather than buildingType. The check polls every second and
		// stops once the colt condition ends.
		if (properties.horseNumber == 1 && profile.horsesProperties[1].StartsWith("Colt") && !name.Contains("Stable")) {
			b_onlyColt = true;
			InvokeRepeating("CheckOnlyColt", 1.0f, 1.0f);
		} else b_onlyColt = false;
		
	}
	
	public virtual void  CheckOnlyColt (){
		// Only clears the flag; nothing turns it back on.
		if (properties.horseNumber != 1 || !profile.horsesProperties[1].StartsWith("Colt")) {
			b_onlyColt = false;
			CancelInvoke("CheckOnlyColt");
		}
	}
	
	public virtual void  Update (){
		
		if (b_gui == true) {
			if (f_scale < 1) f_scale += 2 * Time.deltaTime;
		} else {
			if (f_scale > 0) f_scale -= 2 * Time.deltaTime;
		}
	}

	public virtual void  OnGUI (){
		
		Rect r_size = new Rect();
		
		// Scales around the top-left origin so the fixed-size window keeps its layout on a modded
		// screen size.
		if (global.b_screenScaleMod == true) GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0,0));
		
		if (b_onlyColt == false && b_gui == true) {			
			GUI.skin = skin;
			r_size = r_menu;			
			Color c = GUI.color;
			c.a = f_scale;			
			GUI.color = c;			
			GUI.Window(i_windowID, r_size, WindowFunction, string.Empty, "windowEmpty");			
			// The full-screen transparent button catches clicks; it closes the menu and releases
			// the shared panel flag.
			if (GUI.Button(new Rect(0, 0, i_width, i_height), string.Empty, "buttonNull")) {
				global.b_panelOpen = false;
				SetGUI(false);
			}
			
		}
	}
	
	public virtual void  OnMouseDown (){
		// Ignores clicks until the profile is ready, while an upgrade is pending, or while another
		// panel is open.
		if (profile.b_ready == true && b_clickEnabled == true && b_onlyColt == false && global.b_panelOpen == false) {
			global.b_panelOpen = true;		
			i_x = (int)Input.mousePosition.x;
			// Flips y, because the mouse origin is bottom-left and GUI coordinates start top-left.
			i_y = (int)(i_height - Input.mousePosition.y);		
			profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
			if (profile.b_tutorial == true) mouseCursor.SetTooltip(false, string.Empty);
			if (! (profile.b_tutorial)) ShowBuildingMenu (); else {
				// When the shared tutorial text already equals this building's text, the tutorial
				// was shown, so the menu opens instead. The text is "title;body".
				if (profile.s_tutorialText != s_tutorialText) {
					// Broadcasts from three levels up to close every building's menu.
					transform.parent.parent.parent.gameObject.BroadcastMessage("SetGUI", false);
					s_tutorialText = dictionary.GetWord("M_" + buildingType, profile.language, 2) + ";";
					s_tutorialText += dictionary.GetWord("M_" + buildingType + "Tutorial", profile.language, 3);
					profile.s_tutorialText = s_tutorialText;
					go_tutorial.SendMessage("InitTutorial", s_tutorialText);
					// Registers this object so that Tutorial can call TutorialClose, which then
					// opens the menu.
					go_tutorial.SendMessage("RegisterCaller", this.gameObject);
				} else ShowBuildingMenu ();
			}
		}
	}

	public virtual void  OnMouseEnter (){
		if (b_onlyColt == false && global.b_panelOpen == false) {
			if (go_select != null) {
				go_select.SetActive(true);
				go_select.BroadcastMessage("StartFadeIn",SendMessageOptions.DontRequireReceiver);
			}
			if (profile.b_tutorial == true && b_tooltipEnabled == true) mouseCursor.SetTooltip(true, s_tooltip);
		}
	}
	
	public virtual void  OnMouseExit (){
		if (b_onlyColt == false) {
			if (go_select != null) go_select.BroadcastMessage("StartFadeOut",SendMessageOptions.DontRequireReceiver);
			if (profile.b_tutorial == true) mouseCursor.SetTooltip(false, string.Empty);
		}
	}
	
	public virtual void  WindowFunction (int windowID){
		
		// The buttons are drawn only in hi-res mode.
		if (profile.b_hiRes == true) {
			GUI.Box (new Rect (0, 25, 287 , 160), string.Empty, "boxGreen");
			GUI.Label (new Rect (55, 0, 180 , 60), s_label, "label20YellowCenterFrame");
			
			// The well offers only upgrading and the info building only entering; all other types
			// get both buttons.
			if (buildingType == "Well" || buildingType == "InfoBuilding") {
				if (buildingType == "Well") {
					if (GUI.Button (new Rect (93, 50, 100, 100), string.Empty, "buttonUpgrade")) StartCoroutine(UpgradeBuilding());
					GUI.Label (new Rect (93, 140, 100, 20), s_upgrade, "label20YellowCenter");
				}		
				if (buildingType == "InfoBuilding") {
					if (GUI.Button (new Rect (87, 50, 100, 100), string.Empty, "buttonEnter")) StartCoroutine(EnterBuilding(true));
					GUI.Label (new Rect (93, 140, 100, 20), s_enter, "label20YellowCenter");		
				}		
			} else {
				if (GUI.Button (new Rect (30, 50, 100, 100), string.Empty, "buttonEnter")) StartCoroutine(EnterBuilding(true));			
				GUI.Label (new Rect (35, 140, 100, 20), s_enter, "label20YellowCenter");
				if (GUI.Button (new Rect (153, 50, 100, 100), string.Empty, "buttonUpgrade")) StartCoroutine(UpgradeBuilding());		
				GUI.Label (new Rect (153, 140, 100, 20), s_upgrade, "label20YellowCenter");
		
			}
		}	
	}
	
	/// <summary>
	/// Toggles the menu. When opening, the broadcast also reaches this building and sets b_gui
	/// false, so it is set true again afterwards. The info building skips the menu and is entered
	/// directly.
	/// </summary>
	public virtual void  ShowBuildingMenu (){
		b_gui = !b_gui; 
		if (b_gui == true) {
			transform.parent.parent.parent.gameObject.BroadcastMessage("SetGUI", false);
			b_gui = true;	
			if (buildingType == "InfoBuilding") {
				b_gui = false;
				StartCoroutine(EnterBuilding(true));
			}			
		}
	}

	/// <summary>
	/// Waits for the click sound to finish, then hides the menu and frees the panel. The info
	/// building gets ShowInfo on its own object; other types load the level named after the type
	/// and record it as the current building.
	/// </summary>
	public virtual IEnumerator EnterBuilding (bool ab_sound){
		
		float f_length = 0.0f ;
		
		b_tooltipEnabled = false;
		
		if (profile.b_tutorial == true) mouseCursor.SetTooltip(false, string.Empty);
		
		if (ab_sound == true) {
			f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
			yield return new WaitForSeconds(f_length);
		}
		
		b_gui = false;
		
		global.b_panelOpen = false;
		
		if (buildingType == "InfoBuilding") gameObject.SendMessage("ShowInfo",SendMessageOptions.DontRequireReceiver);
		
		if (buildingType != "InfoBuilding"){
			go_levelLoader.SendMessage("LoadLevelName", buildingType);
			profile.currentBuilding = buildingType;
		}
	}
	
	/// <summary>
	/// Blocks clicks and tooltips until the dialog is answered. With enough gold the Tutorial gets
	/// a semicolon-separated message: type;next level;name;title;info;price;question;level word. It
	/// then calls back SetAnswer. Otherwise it shows a warning and clicks are re-enabled here.
	/// </summary>
	public virtual  IEnumerator UpgradeBuilding (){
		
		float f_length = 0.0f;
		string s_text = null ;
		
		b_tooltipEnabled = false;
		b_clickEnabled = false;
		
		if (profile.b_tutorial == true) mouseCursor.SetTooltip(false, string.Empty);
		
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		
		b_gui = false;

		global.b_panelOpen = false;

		if (profile.money >= i_upgradePrice && buildingLevel < 5) { 
			s_text = buildingType + ";";
			s_text += (buildingLevel + 1) + ";";
			s_text += dictionary.GetWord("M_" + buildingType, profile.language, 2) + ";";
			s_text += dictionary.GetWord("M_UpgradeTitle", profile.language, 2) + ";";
			s_text += dictionary.GetWord("M_" + buildingType + "UpgradeInfo" + (buildingLevel + 1), profile.language, 3) + ";";
			s_text += i_upgradePrice + " " + dictionary.GetWord("M_Gold", profile.language, 2) + ";";
			s_text += dictionary.GetWord("M_UpgradeQuestion", profile.language, 3) + ";";
			s_text += dictionary.GetWord("M_Level", profile.language, 2) ;
			go_tutorial.SendMessage("InitUpgrade", s_text);
			go_tutorial.SendMessage("RegisterCaller", this.gameObject);
		} else {			
			if (buildingLevel < 5) {
				s_text = dictionary.GetWord("M_Attention", profile.language, 2) + ";";
				s_text += dictionary.GetWord("M_NotEnoughMoneyUpgrade1", profile.language, 3);
				s_text += "\n" + dictionary.GetWord("M_NotEnoughMoneyUpgrade2", profile.language, 3);
				s_text += " " + i_upgradePrice + " " + dictionary.GetWord("M_NotEnoughMoneyUpgrade3", profile.language, 3);
				go_tutorial.SendMessage("InitAttention", s_text);
			}			
			// Level 5 is the maximum, so the building is reported as complete.
			if (buildingLevel == 5) go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_BuildingReady", profile.language, 3));
			b_tooltipEnabled = true;			
			b_clickEnabled = true;
		}		
	}

	/// <summary>
	/// Checks money and level again, since this runs later than UpgradeBuilding, after the
	/// confirmation.
	/// </summary>
	public virtual  IEnumerator Upgrade (){
		
		GameObject go_parent = null ;
		GameObject go_building = null ; 
		GameObject go_temp = null ;
		List<Transform> tr_particle = new List<Transform>();
		
		int idx = 0 ;
		int  i_loop = 0; 
		if (profile.money >= i_upgradePrice && buildingLevel < 5) { 
			idx = buildingLevel + 1;
			switch(buildingType){
				case "Stable":
					properties.stableLevel = properties.stableLevel + 1;
					properties.FillInventory("Stable");
					go_parent = GameObject.Find("stable");
				break;

				case "Gate":
					properties.gateLevel = properties.gateLevel + 1;
					go_parent = GameObject.Find("gate");
				break;

				case "Well":
					properties.wellLevel = properties.wellLevel + 1;
					properties.i_boxNumber = properties.i_boxNumber + 1;
					go_parent = GameObject.Find("well");
				break;

				case "Blacksmith":
					properties.blacksmithLevel = properties.blacksmithLevel + 1;
					go_parent = GameObject.Find("blacksmith");
				break;

				case "Corral":
					properties.corralLevel = properties.corralLevel + 1;
					go_parent = GameObject.Find("corral");
				break;

				case "Granary":
					properties.granaryLevel = properties.granaryLevel + 1;
					// Adds herbs "Herb01" through "Herb09".
					for (i_loop = 1; i_loop < 10; i_loop++) properties.AddInventoryHerb("Herb0" + i_loop);
					go_parent = GameObject.Find("granary");
				break;
			}
			profile.ModifyMoney(-i_upgradePrice);

            // Effects come from the "BuildingUpgradeFX" child of the scene object found by
            // lowercase type name.
            foreach (Transform child in go_parent.transform)
            {
                if (child.name == "BuildingUpgradeFX")
                {
                    go_temp = child.gameObject;
                    go_temp.audio.Play();
                    foreach (Transform child2 in go_temp.transform)
                    {
                        tr_particle.Add(child2);
                        child2.particleEmitter.emit = true;
                    }
                }
            }

			// Effects run for 4 seconds before the building is swapped.
			yield return new WaitForSeconds(4.0f);
            foreach (Transform child in tr_particle)
            {
                child.particleEmitter.emit = false;
            }
            
			// Destroying the parent also removes this component, but Unity defers destruction to
			// the end of the frame, so the lines below still run.
			Destroy(transform.parent.gameObject);
			// Loads a prefab such as "Buildings/Well4" and gives it the same name, so its own
			// Start reads the new level.
			go_building = (GameObject)Instantiate (Resources.Load ("Buildings/" + buildingType + idx));	
			go_building.name = buildingType + idx ;
			go_building.transform.parent = go_parent.transform;
			go_building.transform.localPosition = new Vector3(0, 0, 0);
			go_building.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Tutorial callback for the upgrade dialog; declining restores clicks and tooltips.
	/// </summary>
	public virtual void  SetAnswer (bool ab_answer){
		if (ab_answer == true) {					
			StartCoroutine(Upgrade());
		} else b_clickEnabled = b_tooltipEnabled = true;
	}
	
	/// <summary>
	/// Takes object because BroadcastMessage delivers the bool boxed.
	/// </summary>
	public virtual void  SetGUI (object  ab_value){
		b_gui = (bool)ab_value;
		b_menuArea = false;
	}
		
	public virtual void  TutorialClose (){
		ShowBuildingMenu();
	}

	public virtual void Main() {
	}
}
