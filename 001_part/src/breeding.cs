/*
 * Draws a breeding button for the selected horse (properties.boxIdx) in a 600x330 group at the
 * bottom of the screen. The button shows as blocked when the horse's record marks "NoBreed", and
 * as active when Update finds the horse in breeding mood. In tutorial mode the first click opens
 * tutorial pages, and TutorialClose later opens the partner chooser. Otherwise clicks in the
 * Stable toggle the chooser directly. The chooser lists other horses in breeding mood as buttons,
 * and picking one calls HorseBreeding if a free box exists.
 */
using UnityEngine;

[System.Serializable]
public class breeding : MonoBehaviour
{
	//object variables
	private GameObject prof; 
	private profile properties;
	
	private bool b_gui = false;
	private bool b_otherHorses = false;
	/// <summary>
	/// Up to five fixed button slots for partner horses; further candidates are not shown.
	/// </summary>
	private Rect[] r_positions;
	private int i_positionIdx;
	
	private string s_breedTooltip;
	private string s_noBreedTooltip;
	/// <summary>
	/// The two tooltip flags remember whether a tooltip is currently shown, so SetTooltip runs only
	/// when the mouse enters or leaves the button, not on every GUI event.
	/// </summary>
	private bool b_breedTooltip = false;
	private bool b_noBreedTooltip = false;
	/// <summary>
	/// Toggled by the first tutorial click, which switches off the hover tooltip for the breeding
	/// button.
	/// </summary>
	private bool b_tooltip = true;
	
	private GameObject go_tutorial;
	private string s_tutorialText;
	
	/// <summary>
	/// Maps record field 11, a value from 0 to 5, to the label suffix shown after a horse's name.
	/// </summary>
	private string[] s_romanNumbers = new string[] {"0.","I.","II.","III.","IV.","V."};
	
	public bool b_gui2 = true;
	public GUISkin skin;
	
	public virtual void Start ()
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		go_tutorial = GameObject.Find("Tutorial");
		
		r_positions = new Rect[] {new Rect(117, 104, 190, 63), 
									new Rect(240, 40, 190, 63), 
									new Rect(67, 181, 190, 63),
									new Rect(390, 104, 190, 63),
									new Rect(55, 265, 190, 63)
									};
		
		s_breedTooltip = dictionary.GetWord("T_Love", profile.language, 2);
		s_noBreedTooltip = dictionary.GetWord("T_Loved", profile.language, 2);
		
		s_tutorialText = dictionary.GetWord("M_BreedTutorial", profile.language, 2) + "*";
		s_tutorialText += dictionary.GetWord("M_BreedTutorial", profile.language, 3);
	}
	
	public virtual void OnGUI ()
	{
		if (b_gui2)
		{
			GUI.skin = skin;
			// With a screen width of 1280 the group starts at x = 0; the group always sits 330
			// pixels above the bottom edge.
			GUI.BeginGroup(new Rect((Screen.width / 2) - 640, Screen.height - 330, 600, 330)); //start parent group
			
				//no breeding button
				if (BreedingOver())
				{
					if (GUI.Button (new Rect(312, 250, 110, 80), string.Empty, "buttonNoBreeding") ) {}
					
					if (profile.b_tutorial)
					{
						if (new Rect(312, 250, 110, 80).Contains(Event.current.mousePosition) && !b_noBreedTooltip)
						{
							mouseCursor.SetTooltip(true, s_noBreedTooltip);
							b_noBreedTooltip = !b_noBreedTooltip;
						}
						
						if (!new Rect(312, 250, 110, 80).Contains(Event.current.mousePosition) && b_noBreedTooltip)
						{
							mouseCursor.SetTooltip(false, string.Empty);
							b_noBreedTooltip = !b_noBreedTooltip;
						}
					}
				}
				//breeding button
				else if (b_gui)
				{
					if (GUI.Button (new Rect(312, 250, 110, 80), string.Empty, "buttonBreeding") )
					{
						if (profile.b_tutorial && !b_otherHorses)
						{
							b_tooltip = !b_tooltip;
							mouseCursor.SetTooltip(false, string.Empty);
							b_breedTooltip = false;
							
							go_tutorial.SendMessage("InitTutorialPages", s_tutorialText);
							// Registers this object with the Tutorial object, so TutorialClose can
							// run when the tutorial pages close.
							go_tutorial.SendMessage("RegisterCaller", gameObject);
						}
						else
						{
							if (profile.currentBuilding == "Stable")
							{
								// b_ready and the chooser flag are toggled together, so each click
								// in the Stable either opens or closes the chooser.
								profile.b_ready = !profile.b_ready;
								b_otherHorses = !b_otherHorses;
							}
						}
					}
					
					//game tooltip
					if (profile.b_tutorial && b_tooltip)
					{
						if (new Rect(312, 250, 110, 80).Contains(Event.current.mousePosition) && !b_breedTooltip)
						{
							mouseCursor.SetTooltip(true, s_breedTooltip);
							b_breedTooltip = !b_breedTooltip;
						}
						
						if (!new Rect(312, 250, 110, 80).Contains(Event.current.mousePosition) && b_breedTooltip)
						{
							mouseCursor.SetTooltip(false, string.Empty);
							b_breedTooltip = !b_breedTooltip;
						}
					}
				}
				
			GUI.EndGroup(); //end parent group
	        
	        // Closes the chooser once fewer than two horses are in breeding mood.
	        if (b_otherHorses && (GetBreedingNumber() < 2)) b_otherHorses = false;
	        
	        //choose another horse
			if (b_otherHorses) GUI.Window(0, new Rect(0, 0, Screen.width, Screen.height), WindowFunction, string.Empty, "windowNull");
		}
	}
	
	public virtual void WindowFunction (int windowID)
	{
		int li_horse = 0;
		int li_count = 0;
		string[] ls = null;
		string s;
		
		GUI.BeginGroup(new Rect((Screen.width / 2) - 640, Screen.height - 330, 600, 330)); //start parent group

			// Slot positions are handed out again on every GUI pass, in the order of the horse
			// list.
			i_positionIdx = 0;
			
        	//update list of positions
        	foreach (string str in profile.horsesProperties)
        	{
        		ls = str.Split(","[0]);
        		
        		// A candidate must be a "Horse" record, must not be the selected horse, must be in
        		// breeding mood, and must still have a free slot.
        		if (ls[0] == "Horse" && li_horse != properties.boxIdx && properties.GetBreedingMood(li_horse) && i_positionIdx < r_positions.Length)
        		{
        			s = ls[2] + " - " + s_romanNumbers[UnityScript.Lang.UnityBuiltins.parseInt(ls[11])];
        			// Clicks in demo mode draw the button but do nothing.
        			if (GUI.Button (r_positions[i_positionIdx], s, "buttonName") && !profile.b_demo)
        			{
        				BreedHorses(properties.boxIdx, li_horse);
        				profile.b_ready = true;
						
						b_otherHorses = false;
						b_gui = false;
        			}
        			
        			li_count++;
        			i_positionIdx++;
        		}
        		li_horse++;
        	}
			
			GUI.enabled = true;

		GUI.EndGroup(); //end parent group
	}
	
    public virtual void Update ()
    {
    	// Recomputed every frame: the button is active only while a horse is selected and that
    	// horse is in breeding mood.
    	if(properties.g_horse != null) b_gui = properties.GetBreedingMood(properties.boxIdx);
	    else b_gui = false;
    }
    
    //check whether the current horse can no longer breed
    public virtual bool BreedingOver ()
    {
    	bool lb_over = false;
    	string[] ls = null;
    	
    	// Empty slots and records starting with "Empty" count as not over; for a horse, field 25
    	// decides.
    	if ((!profile.horsesProperties[properties.boxIdx].StartsWith("Empty")) && (profile.horsesProperties[properties.boxIdx] != string.Empty))
    	{
    		ls = profile.horsesProperties[properties.boxIdx].Split(","[0]);
    		lb_over = (ls[25] == "NoBreed");
    	}
    	
    	return lb_over;
    }
    
    public virtual void BreedHorses (int ai_horse1, int ai_horse2)
    {
    	string ls;
    	
		// Breeding goes ahead only while the box count exceeds the horse count, meaning a free box
		// exists; otherwise an attention message is sent.
		if (properties.i_boxNumber > properties.horseNumber) properties.HorseBreeding(ai_horse1, ai_horse2);
		else
		{
			ls = dictionary.GetWord("M_Attention", profile.language, 2)+";"+dictionary.GetWord("M_BreedTutorial2", profile.language, 3);
			go_tutorial.SendMessage("InitAttention", ls);
		}
    }
    
    public virtual void TutorialClose ()
    {
		if (GetBreedingNumber() >= 2)
		{
			//ask for other horse
			if (profile.currentBuilding == "Stable")
			{
				profile.b_ready = false;
				b_otherHorses = true;
			}
		}
    }
    
    //count horse with breeding mood available
    public virtual int GetBreedingNumber ()
    {
    	int li_count = 0;
    	int li_horse = 0;
    	string[] ls = null;
    	
    	// Checks slots 1 through 12. The selected horse is not excluded, so a count of 2 is needed
    	// before the chooser opens.
    	for (li_horse = 1; li_horse <= 12; li_horse++)
    	{
    		ls = profile.horsesProperties[li_horse].Split(","[0]);
    		if (ls[0] == "Horse" && properties.GetBreedingMood(li_horse)) li_count++;
    	}
    	
    	return li_count;
    }
}
