/*
 * Draws a building travel menu in the lower right part of the screen. An activate button opens a
 * full-screen window of building buttons; each one asks the LevelLoader object to load that level
 * by name. The farm is always listed, while the building named in profile.currentBuilding is left
 * out and the rest fill four fixed slots in order. The shared global.b_panelOpen flag is set when
 * the menu opens and cleared when it closes, and the menu will not open while the flag is already
 * set. Clicking outside the buttons closes the menu, and while the only horse is a colt only the
 * farm button stays usable.
 */
using System;
[Serializable]
public class insideBuildingMenu : UnityEngine.MonoBehaviour
{
 
    private UnityEngine.GameObject prof;
    private profile properties;
    private int i_return;
    private UnityEngine.GameObject go_levelLoader;

    /// <summary>
    /// Availability flags for each destination. b_farm stays true, and the others are cleared for
    /// the current building in Start.
    /// </summary>
    private bool b_farm;
    private bool b_stable;
    private bool b_corral;
    private bool b_blacksmith;
    private bool b_gate;
    private bool b_granary;
    
    /// <summary>
    /// Cleared once a level has been requested, so every button is disabled and no second load can
    /// be sent.
    /// </summary>
    private bool b_enabled;
    /// <summary>
    /// True while the destination window is open; OnGUI then shows the window instead of the
    /// activate button.
    /// </summary>
    private bool b_activated;

    /// <summary>
    /// Four screen slots, filled in order by the visible non-farm buttons; i_positionIdx counts the
    /// slots used in this pass.
    /// </summary>
    private UnityEngine.Rect[] r_positions;
    private int i_positionIdx;

    private string s_farm;
    private string s_blacksmith;
    private string s_gate;
    private string s_granary;
    private string s_stable;
    private string s_corral;
    
    private string s_tooltip;
    private bool b_tooltip;
    
    public bool b_gui = true;

    public UnityEngine.GUISkin skin;
    
    private bool b_onlyColt;
    
    private UnityEngine.GameObject go_camera;
    private SepiaToneEffect sc_sepia;
    
    private int i_width;
	private int i_height;



	public virtual void  Start (){
		i_width = UnityEngine.Screen.width;
		i_height = UnityEngine.Screen.height;
		if(global.b_screenScaleMod)
		{
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		go_levelLoader = UnityEngine.GameObject.Find("LevelLoader");
		prof = UnityEngine.GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		b_farm = true;
		b_stable = true;
		b_corral = true;
		b_blacksmith = true;
		b_gate = true;
		b_granary = true;
		b_enabled = true;
		
		go_camera = UnityEngine.GameObject.Find("Main Camera");
		sc_sepia = (SepiaToneEffect)go_camera.GetComponent(typeof(SepiaToneEffect));

		s_farm = dictionary.GetWord("M_Farm",profile.language,2);
		s_blacksmith = dictionary.GetWord("M_Blacksmith",profile.language,2);
		s_gate = dictionary.GetWord("M_Gate",profile.language,2);
		s_granary = dictionary.GetWord("M_Granary",profile.language,2);
		s_stable = dictionary.GetWord("M_Stable",profile.language,2);
		s_corral = dictionary.GetWord("M_Corral",profile.language,2);
		
		
		// Only the building the player is in loses its button, and later buttons move up a slot.
		// For example, inside the Granary: Gate 0, Blacksmith 1, Stable 2, Corral 3.
		b_stable = (!((System.String)profile.currentBuilding == "Stable"));
		b_corral = (!((System.String)profile.currentBuilding == "Corral"));
		b_blacksmith = (!((System.String)profile.currentBuilding == "Blacksmith"));
		b_gate = (!((System.String)profile.currentBuilding == "Gate"));
		b_granary = (!((System.String)profile.currentBuilding == "Granary"));
		
		r_positions = new UnityEngine.Rect[4];
		r_positions[0] = new UnityEngine.Rect((float)25,(float)70,(float)150,(float)100);
		r_positions[1] = new UnityEngine.Rect((float)167,(float)20,(float)150,(float)100);
		r_positions[2] = new UnityEngine.Rect((float)317,(float)75,(float)150,(float)100);
		r_positions[3] = new UnityEngine.Rect((float)380,(float)195,(float)150,(float)100);
		
		s_tooltip = dictionary.GetWord("T_Goto",profile.language,2);
		
		if(properties.horseNumber == 1 && ((System.String)profile.horsesProperties[1]).StartsWith("Colt"))
		{
			b_onlyColt = true;
			this.InvokeRepeating("CheckOnlyColt",1,1);
		}
		
		else
			b_onlyColt = false;
		

	}
	
	public virtual void  CheckOnlyColt (){
		if(properties.horseNumber != 1 || !((System.String)profile.horsesProperties[1]).StartsWith("Colt"))
		{
			b_onlyColt = false;
			CancelInvoke("CheckOnlyColt");
		}


	}
	
	public virtual void  OnGUI (){
		// Drawn only while both this component and the profile allow GUI.
		if(b_gui && profile.b_gui)
		{
			if(global.b_screenScaleMod)
				UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2((float)global.f_screenScale,(float)global.f_screenScale),new UnityEngine.Vector2((float)0,(float)0));
			
			UnityEngine.GUI.skin = skin;
			// Draw-order depth for this component's GUI among others.
			UnityEngine.GUI.depth = 19;
			UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((float)((i_width/2)+30),(float)((i_height-320)),(float)600,(float)320));
		  
			if(!b_activated)
			{
				// X position 169 on screens up to 1024 wide and 189 on wider ones. A click acts
				// only if the farm is available and no other panel is open.
				if(UnityEngine.GUI.Button(new UnityEngine.Rect( (float)((i_width <= 1024) ? (169) : (189)),(float)210,(float)128,(float)128),"","buttonActivate"))
					if(b_farm)
						if(!global.b_panelOpen)
						{   
							global.b_panelOpen = true;
							// Clears the hover tooltip so it does not stay on screen under the
							// opened menu.
							mouseCursor.SetTooltip(false,string.Empty);
							b_tooltip = false;
							b_activated = true;
							if(go_camera != null)
							{
								// Sepia is enabled only at a quality level other than 0, and only
								// if the camera was found.
								if(UnityEngine.QualitySettings.GetQualityLevel() != UnityScript.Lang.UnityBuiltins.parseInt(0))
								{	
									sc_sepia.enabled = true;
									go_camera.SendMessage("SetSepia",true);
								}
							}
						}
			}
			
			UnityEngine.GUI.EndGroup();
			// Window id 10 covers the whole layout area and is drawn with the "windowNull" style.
			if(b_activated)
				UnityEngine.GUI.Window(((int)10),((UnityEngine.Rect)new UnityEngine.Rect((float)0,(float)0,(float)i_width,(float)i_height)),((UnityEngine.GUI.WindowFunction)WindowFunction),("")!=null? ("") : System.String.Empty,((UnityEngine.GUIStyle)"windowNull"));
		}
	}
	
	public virtual void  WindowFunction (int windowID){
		UnityEngine.Rect buttonPosition;
		
		// Screens wider than 1024 shift the button group right by 60 compared with smaller
		// screens.
		if(i_width > 1024)
			buttonPosition = new UnityEngine.Rect((float)((i_width/2)+10),(float)((i_height-320)),(float)600,(float)320);
		else
			buttonPosition = new UnityEngine.Rect((float)((i_width/2)-50),(float)((i_height-320)),(float)600,(float)320);
		UnityEngine.GUI.BeginGroup(buttonPosition);
		
		// Reset on every pass, so slots are reassigned from the first one each time the window is
		// drawn.
		i_positionIdx = 0;
		
		UnityEngine.GUI.enabled = b_enabled;
		if(UnityEngine.GUI.Button(new UnityEngine.Rect( (float)((i_width <= 1024) ? (249) : (209)),(float)210,(float)128,(float)128),"","buttonFarm"))
		{
			b_enabled = false;
			go_levelLoader.SendMessage("LoadLevelName","Farm");
		}
	
		UnityEngine.GUI.Label(new UnityEngine.Rect( (float)((i_width <= 1024) ? (254) : (224)),(float)184,(float)120,(float)64),s_farm,"labelBuilding");
		
		// Non-farm buttons are also disabled while the only horse is a colt.
		UnityEngine.GUI.enabled = b_enabled && !b_onlyColt;
		
		if(b_gate)
		{
			if(UnityEngine.GUI.Button(r_positions[i_positionIdx],"","buttonGate"))
			{
				b_enabled = false;
				go_levelLoader.SendMessage("LoadLevelName","Gate");
			}
			// Each caption sits 15 right of and 33 above its button's slot.
			UnityEngine.GUI.Label(new UnityEngine.Rect(r_positions[i_positionIdx].x + 15,r_positions[i_positionIdx].y - 33,(float)120,(float)64),s_gate,"labelBuilding");
			i_positionIdx++;
		}
		
		if(b_granary)
		{
			if(UnityEngine.GUI.Button(r_positions[i_positionIdx],"","buttonGranary"))
			{
				b_enabled = false;
				go_levelLoader.SendMessage("LoadLevelName","Granary");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(r_positions[i_positionIdx].x + 15,r_positions[i_positionIdx].y - 33,(float)120,(float)64),s_granary,"labelBuilding");
			i_positionIdx++;
		}
		
		if(b_blacksmith)
		{
			if(UnityEngine.GUI.Button(r_positions[i_positionIdx],"","buttonBlacksmith"))
			{
				b_enabled = false;
				go_levelLoader.SendMessage("LoadLevelName","Blacksmith");
			}

			UnityEngine.GUI.Label(new UnityEngine.Rect(r_positions[i_positionIdx].x + 15,r_positions[i_positionIdx].y - 33,(float)120,(float)64),s_blacksmith,"labelBuilding");
			i_positionIdx++;
		}
		
		if(b_stable)
		{
			if(UnityEngine.GUI.Button(r_positions[i_positionIdx],"","buttonStable"))
			{
				b_enabled = false;
				go_levelLoader.SendMessage("LoadLevelName","Stable");
			}
			
			UnityEngine.GUI.Label(new UnityEngine.Rect(r_positions[i_positionIdx].x + 15,r_positions[i_positionIdx].y - 33,(float)120,(float)64),s_stable,"labelBuilding");
			i_positionIdx++;
		}
		
		if(b_corral)
		{
			if(UnityEngine.GUI.Button(r_positions[i_positionIdx],"","buttonCorral"))
			{
				b_enabled = false;
				go_levelLoader.SendMessage("LoadLevelName","Corral");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(r_positions[i_positionIdx].x + 15,r_positions[i_positionIdx].y - 33,(float)120,(float)64),s_corral,"labelBuilding");
			i_positionIdx++;
		}
		
		
		// Restores GUI.enabled so the full-area close button below stays clickable.
		UnityEngine.GUI.enabled=true;
		
		UnityEngine.GUI.EndGroup();
		
		// A click outside the building buttons closes the menu, clears the shared panel flag and
		// asks the camera to turn sepia off.
		if(UnityEngine.GUI.Button(new UnityEngine.Rect((float)0,(float)0,(float)i_width,(float)i_height),"","buttonNull"))
		{
			b_activated = false;
			global.b_panelOpen = false;
			if(go_camera != null)
				go_camera.SendMessage("SetSepia",false);
		}

	}
	
	public virtual void  Main (){}
}
