/*
 * Shows a full-screen statistics table for the twelve horse slots, and highlights a "Select" child
 * while the mouse is over this object. Start caches screen size, the profile component, the sepia
 * effect, the localized labels and the child objects. On a loaded game it also spawns a clock
 * prefab given the largest counter value among occupied slots. ShowInfo sets b_showStat, and from
 * then on OnGUI redraws WindowFunction every GUI pass until the OK button calls CloseWindow. While
 * the only horse is a colt and this object's name lacks "Stable", hover highlighting is off; a
 * one-second repeating check lifts that once the condition stops holding.
 */
using System;
[Serializable]
public class infoBuilding : UnityEngine.MonoBehaviour
{

    /// <summary>
    /// Set by ShowInfo and cleared by CloseWindow; OnGUI draws nothing while it is false.
    /// </summary>
    private bool b_showStat;
    private UnityEngine.GameObject prof;
    private profile properties;
    private UnityEngine.Texture2D[] t_names;
    /// <summary>
    /// Last child whose name starts with "Info", found in Start.
    /// </summary>
    private UnityEngine.Transform tr_child;

    public UnityEngine.GameObject go_camera;

    /// <summary>
    /// Child whose name starts with "Select"; it is hidden in Start and shown on mouse enter. If
    /// several children match, the last one found is kept.
    /// </summary>
    private UnityEngine.GameObject go_select;
    /// <summary>
    /// Largest parsed value of field 6 over the occupied slots, found in Start. It stays 0 on a new
    /// game, and then no clock is spawned.
    /// </summary>
    private int i_maxCounter;

    private SepiaToneEffect sc_sepia;

    private Blur sc_blur;

    private string s_title;
    private string s_number;
    private string s_name;
    private string s_level;
    private string s_counter;
    private string s_breeding;
    private string s_status;

    /// <summary>
    /// Column texts rebuilt on every WindowFunction call. Each slot adds exactly one line to every
    /// column, so row i lines up across all five labels.
    /// </summary>
    private string s_numberData;
    private string s_nameData;
    private string s_counterData;
    private string s_breedingData;
    private string s_statusData;
    private string s_healthy;
    private string s_ill;
    private string s_yes;
    private string s_no;
    private string s_freeBoxText;

    public UnityEngine.GUISkin skin;
    public UnityEngine.Texture t_header;
    public UnityEngine.Texture t_horizontalBar;

    /// <summary>
    /// True while the only horse is a colt and this object is not the stable; hover effects are
    /// skipped while it holds.
    /// </summary>
    private bool b_onlyColt;

    /// <summary>
    /// Layout size: the real screen size, or the scaled-mode size when global.b_screenScaleMod is
    /// set. It sets the window size and chooses the layout.
    /// </summary>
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
		prof = UnityEngine.GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		sc_sepia = (SepiaToneEffect)go_camera.GetComponent(typeof(SepiaToneEffect));
		
		if(!profile.b_newGame)
		{
			for(int i = 1; i <= 12; i++)
			{
				// Skips empty slots and the exact placeholder string for an empty stable box.
				// Every other entry is split on commas and its field 6 is compared. For example,
				// values 3 and 7 give i_maxCounter 7.
				if(profile.horsesProperties[i] != "" &&
				   profile.horsesProperties[i] != "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
				{
					System.String[] fields = ((System.String)profile.horsesProperties[i]).Split(new System.Char[] {
							","[0]
						});
					if(i_maxCounter < UnityScript.Lang.UnityBuiltins.parseInt(fields[6]))
						i_maxCounter = UnityScript.Lang.UnityBuiltins.parseInt(fields[6]);
				}
			}
			// The clock is created only if some slot had a positive counter; it receives the
			// maximum through SendMessage.
			if(i_maxCounter > 0)
			{
				UnityEngine.GameObject clock = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("GUI/Clock"));
				clock.SendMessage("SetCounter",i_maxCounter);
			}
		}
		
		// Walks the direct children of this transform to find the Select and Info objects by name
		// prefix.
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
		while(enumerator.MoveNext())
		{
			UnityEngine.Transform child = (UnityEngine.Transform)enumerator.Current;

			if(child.name.StartsWith("Select"))
			{
				go_select = child.gameObject;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				go_select.SetActive(false);
			}
			
			if(child.name.StartsWith("Info"))
			{
				tr_child = child;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
			}

		}
		
		s_title = dictionary.GetWord("M_Statistics",profile.language,2);
		s_number = dictionary.GetWord("M_Number",profile.language,2);
		s_name = dictionary.GetWord("M_Name",profile.language,2);
		s_level = dictionary.GetWord("M_Level",profile.language,2);
		s_counter = dictionary.GetWord("M_Counter",profile.language,2);
		s_breeding = dictionary.GetWord("M_Breeding",profile.language,2);
		s_status = dictionary.GetWord("M_Status",profile.language,2);
		s_healthy = dictionary.GetWord("M_Healthy",profile.language,2);
		s_ill = dictionary.GetWord("M_Ill",profile.language,2);
		s_yes = dictionary.GetWord("M_Yes",profile.language,2);
		s_no = dictionary.GetWord("M_No",profile.language,2);
		s_freeBoxText = dictionary.GetWord("M_FreeBox",profile.language,2);
		
		// A lone colt in slot 1 turns hover off, except on objects whose name contains "Stable".
		// The repeating check then watches for the horse count or slot 1 to change.
		if(properties.horseNumber == 1 && ((System.String)profile.horsesProperties[1]).StartsWith("Colt") &&
		   !name.Contains("Stable"))
		{
			b_onlyColt = true;
			this.InvokeRepeating("CheckOnlyColt",1,1);
		}
			
		else
			b_onlyColt = false;
		

	}
	
	/// <summary>
	/// Runs once a second after Start. As soon as there is not exactly one horse, or slot 1 no
	/// longer starts with "Colt", it clears the flag and stops repeating. It never sets the flag
	/// back.
	/// </summary>
	public virtual void  CheckOnlyColt (){
		if(properties.horseNumber != 1 || !((System.String)profile.horsesProperties[1]).StartsWith("Colt"))
		{
			b_onlyColt = false;
			CancelInvoke("CheckOnlyColt");
		}
	}
	
	public virtual void  OnGUI (){
		if(b_showStat)
		{
			// Scales around the top-left corner, so layouts written in i_width × i_height units
			// fill the actual screen.
			if(global.b_screenScaleMod)
				UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2((float)global.f_screenScale,(float)global.f_screenScale),new UnityEngine.Vector2((float)0,(float)0));
			
			UnityEngine.GUI.skin = skin;
			// Window id 6 spans the whole layout area, and its contents are drawn by
			// WindowFunction.
			UnityEngine.GUI.Window(((int)6),((UnityEngine.Rect)new UnityEngine.Rect((float)0,(float)0,(float)i_width,(float)i_height)),((UnityEngine.GUI.WindowFunction)WindowFunction),("")!=null? ("") : System.String.Empty);
		}
	}
	
	public virtual void  ShowInfo (){
		// Does nothing until the profile reports it is ready.
		if(profile.b_ready)
		{
			// Sends SetGUI false through the grandparent's hierarchy before the table opens.
			transform.parent.parent.gameObject.BroadcastMessage("SetGUI",false);
			b_showStat = true;
			// The sepia effect is turned on only when the quality level is not 0.
			if(UnityEngine.QualitySettings.GetQualityLevel() != UnityScript.Lang.UnityBuiltins.parseInt(0))
			{
				sc_sepia.enabled = true;
				go_camera.SendMessage("SetSepia",true);
			}
				
		}
	}
	
	public virtual void  OnMouseEnter (){
		if(!b_onlyColt)
		{
			// The highlight is activated before StartFadeIn is broadcast. DontRequireReceiver
			// keeps a missing handler from raising an error.
			go_select.SetActive(true);
			go_select.BroadcastMessage("StartFadeIn",UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void  OnMouseExit (){
		// Only asks for a fade-out; the Select object is not deactivated here.
		if(!b_onlyColt)
			go_select.BroadcastMessage("StartFadeOut",UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void  WindowFunction (int windowID){
		System.String[] fields = null;
		int freePos = 0;
		// Screens at least 768 high get the 1024×690 layout. Smaller ones get a 950-wide layout
		// with every element moved up and left.
		if(i_height >= 768)
		{
			UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((float)((i_width/2)-512),(float)((i_height/2)-345),(float)1024,(float)690));
			UnityEngine.GUI.Box(new UnityEngine.Rect((float)0,(float)140,(float)1024,(float)550),"","boxGreen");
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect((float)0,(float)0,(float)1024,(float)256),t_header);
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)0,(float)117,(float)1024,(float)80),s_title,"labelUpgrade60YellowCenter");
			
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect((float)27,(float)277,(float)970,(float)2),t_horizontalBar);
		
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)40,(float)240,(float)50,(float)40),s_number,"label30YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)113,(float)240,(float)220,(float)40),s_name,"labelUpgrade30Yellow");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)350,(float)240,(float)105,(float)40),s_level,"label30YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)550,(float)240,(float)120,(float)40),s_counter,"label30YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)670,(float)240,(float)150,(float)40),s_breeding,"label30YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)820,(float)240,(float)150,(float)40),s_status,"label30YellowCenter");
			
			s_numberData = "";
			s_nameData = "";
			s_counterData = "";
			s_breedingData = "";
			s_statusData = "";
			
			// Number of boxes beyond the horse count. Only that many empty slots are labeled as
			// free. For example, 5 boxes and 3 horses label the first 2 empty slots.
			freePos = (properties.i_boxNumber - properties.horseNumber);
			
			for(int i = 1; i <= 12; i++)
			{
				// An occupied slot shows its name (field 2) and counter (field 6). Breeding shows
				// "No" when field 25 is "NoBreed" or field 11 is "5". Status shows "Ill" when
				// field 8 is non-empty.
				if(profile.horsesProperties[i] != "" && !((System.String)profile.horsesProperties[i]).StartsWith("Empty"))
				{
					fields = ((System.String)profile.horsesProperties[i]).Split(new System.Char[] {
							","[0]
						});
						s_numberData = s_numberData + i + ".\n";
						s_nameData = s_nameData + fields[2] + "\n";
						s_counterData = s_counterData + fields[6] + "\n";
						s_breedingData = s_breedingData + (((fields[25] == "NoBreed" || fields[11] == "5")) ? (s_no + "\n") : (s_yes + "\n"));
						// if ill
						s_statusData = s_statusData + ((fields[8] != "") ? (s_ill + "\n") : (s_healthy + "\n"));
						
						// The level bar for slot i sits at y = 266 + 23·i; slot 1 is at 289,
						// beside the first text row, which starts at 290. Field 11 is the level
						// value.
						guiGlobal.GuiLevelIndicator(new UnityEngine.Rect((float)350,(float)((266)+((i)*(23))),(float)100,(float)20),UnityScript.Lang.UnityBuiltins.parseInt(fields[11]),properties.GetHorseTrainedPercent(i));
					}
				else
				{
					// if box is free
					if(freePos > 0)
					{
						// Each labeled free box uses up one of the free positions, so later empty
						// slots show a blank name.
						freePos--;
						s_nameData = s_nameData + s_freeBoxText + "\n";
						// The slot number is written without a newline, because the newline added
						// just below ends this row for every empty slot.
						s_numberData = s_numberData + i + ".";
					}
					else
						s_nameData = s_nameData + "\n";
					// Every column gets one newline for an empty slot, so the rows below stay
					// aligned with their level bars.
					s_numberData = ((("")+s_numberData)+"\n");
					s_counterData = ((("")+s_counterData)+"\n");
					s_breedingData = ((("")+s_breedingData)+"\n");
					s_statusData = ((("")+s_statusData)+"\n");
				}
			}
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)40,(float)290,(float)50,(float)288),s_numberData,"label20YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)113,(float)290,(float)220,(float)288),s_nameData,"label20Yellow");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)550,(float)290,(float)120,(float)288),s_counterData,"label20YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)670,(float)290,(float)150,(float)288),s_breedingData,"label20YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)820,(float)290,(float)150,(float)288),s_statusData,"label20YellowCenter");
			
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect((float)27,(float)580,(float)970,(float)2),t_horizontalBar);
			
			// The OK button is the only way this window closes.
			if(UnityEngine.GUI.Button(new UnityEngine.Rect((float)493,(float)594,(float)64,(float)64),"","buttonOK"))
			{
				CloseWindow();
			}
			
			UnityEngine.GUI.EndGroup();
		}
		else
		{
			UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((float)((i_width/2)-475),(float)((i_height/2)-325),(float)950,(float)690));
			UnityEngine.GUI.Box(new UnityEngine.Rect((float)0,(float)100,(float)950,(float)545),"","boxGreen");
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect((float)75,(float)0,(float)800,(float)200),t_header);
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)0,(float)87,(float)950,(float)80),s_title,"labelUpgrade60YellowCenter");
			
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect((float)25,(float)210,(float)900,(float)2),t_horizontalBar);
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)40,(float)175,(float)50,(float)40),s_number,"label30YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)113,(float)175,(float)220,(float)40),s_name,"labelUpgrade30Yellow");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)320,(float)175,(float)105,(float)40),s_level,"label30YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)500,(float)175,(float)120,(float)40),s_counter,"label30YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)620,(float)175,(float)150,(float)40),s_breeding,"label30YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)770,(float)175,(float)150,(float)40),s_status,"label30YellowCenter");
			
			s_numberData = "";
			s_nameData = "";
			s_counterData = "";
			s_breedingData = "";
			s_statusData = "";
			
			freePos = (properties.i_boxNumber - properties.horseNumber);
			
			for(int i = 1; i <= 12; i++)
			{
				// Same row building as the large layout. The level bar is at y = 201 + 23·i,
				// matching the text that starts at 225.
				if(profile.horsesProperties[i] != "" && !((System.String)profile.horsesProperties[i]).StartsWith("Empty"))
				{
					fields = ((System.String)profile.horsesProperties[i]).Split(new System.Char[] {
							","[0]
						});
						s_numberData = s_numberData + i + ".\n";
						s_nameData = s_nameData + fields[2] + "\n";
						s_counterData = s_counterData + fields[6] + "\n";
						s_breedingData = s_breedingData + (((fields[25] == "NoBreed" || fields[11] == "5")) ? (s_no + "\n") : (s_yes + "\n"));
						// if ill
						s_statusData = s_statusData + ((fields[8] != "") ? (s_ill + "\n") : (s_healthy + "\n"));
						
						guiGlobal.GuiLevelIndicator(new UnityEngine.Rect((float)320,(float)((201)+((i)*(23))),(float)100,(float)20),UnityScript.Lang.UnityBuiltins.parseInt(fields[11]),properties.GetHorseTrainedPercent(i));
				}
				else
				{
					// if box is free
					if(freePos > 0)
					{
						freePos--;
						s_nameData = s_nameData + s_freeBoxText + "\n";
						s_numberData = s_numberData + i + ".";
					}
					else
						s_nameData = s_nameData + "\n";
					s_numberData = ((("")+s_numberData)+"\n");
					s_counterData = ((("")+s_counterData)+"\n");
					s_breedingData = ((("")+s_breedingData)+"\n");
					s_statusData = ((("")+s_statusData)+"\n");
				}
			}
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)40,(float)225,(float)50,(float)288),s_numberData,"label20YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)113,(float)225,(float)220,(float)288),s_nameData,"label20Yellow");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)500,(float)225,(float)120,(float)288),s_counterData,"label20YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)620,(float)225,(float)150,(float)288),s_breedingData,"label20YellowCenter");
			
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)770,(float)225,(float)150,(float)288),s_statusData,"label20YellowCenter");
			
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect((float)25,(float)545,(float)900,(float)2),t_horizontalBar);
			
			if(UnityEngine.GUI.Button(new UnityEngine.Rect((float)443,(float)554,(float)64,(float)64),"","buttonOK"))
			{
				CloseWindow();
			}
			
			UnityEngine.GUI.EndGroup();
		}
		
		// Full-area button with an empty handler: a click that misses the OK button lands here and
		// has no effect.
		if(UnityEngine.GUI.Button(new UnityEngine.Rect((float)0,(float)0,(float)i_width,(float)i_height),"","buttonNull"))
		{}
			
	}
	
	/// <summary>
	/// Hides the table and sends SetSepia false to the camera; sc_sepia.enabled is left as it is.
	/// </summary>
	public virtual void  CloseWindow (){
		b_showStat = false;
		go_camera.SendMessage("SetSepia",false);
	}
	
	public virtual void  Main (){
	}
	
}
