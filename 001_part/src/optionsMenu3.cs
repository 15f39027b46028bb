/*
 * Shows a full-screen settings window with on/off choices for tutorial, autosave and Facebook,
 * each drawn as two toggles that act as a radio pair. Start records the layout size and snapshots
 * the three profile flags into a saved copy and into the On/Off pairs. OnGUI opens window 10 each
 * frame, and WindowFunction changes only the local pairs. ButtonOK copies the On flags into the
 * profile, while ButtonCancel writes the snapshot back. Both play the button clip, wait for its
 * length and send QuitMenu to this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class optionsMenu3 : MonoBehaviour
{
	
	private GameObject prof;
	private profile properties;
	
	private int i_width; 
	private int i_height;
	
	private bool b_menuEnabled;
	
	/// <summary>
	/// Profile values taken in Start and written back by Cancel. Start runs once per component, so
	/// these are not retaken if the component is disabled and enabled again.
	/// </summary>
	private bool b_autoSaveSave;
	private bool b_tutorialSave;
	
	/// <summary>
	/// Each On/Off pair is kept opposite; the profile itself is touched only when OK or Cancel
	/// runs.
	/// </summary>
	private bool b_autoSaveOn;
	private bool b_autoSaveOff;
	
	private bool b_tutorialOn;
	private bool b_tutorialOff;
	
	private bool b_facebookSave;
	private bool b_facebookOn;
	private bool b_facebookOff;
	
	private bool b_buttonClicked;
	
	public GUISkin skin;
	
	public Texture t_headerLowRes;
	public Texture t_headerHiRes;
	public Texture t_headerIconHiRes;
	
	public void Start() 
	{
		i_width = Screen.width; 
		i_height = Screen.height;
		
		if (global.b_screenScaleMod) {
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		
		prof = GameObject.Find("profile");
		properties = (profile) prof.GetComponent(typeof(profile));
		
		b_autoSaveSave = profile.b_autoSave;
		b_autoSaveOn = (profile.b_autoSave) ? true : false;
		b_autoSaveOff = (profile.b_autoSave) ? false : true;	
		
		b_tutorialSave = profile.b_tutorial;
		b_tutorialOn = (profile.b_tutorial) ? true : false;
		b_tutorialOff = (profile.b_tutorial) ? false : true;	
	
		b_facebookSave = profile.b_facebookEnabled;
		b_facebookOn = (profile.b_facebookEnabled) ? true : false;
		b_facebookOff = (profile.b_facebookEnabled) ? false : true;	
		
	}
	
	public void OnGUI()
	{		
		if (global.b_screenScaleMod) GUIUtility.ScaleAroundPivot (new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0, 0));
		
		GUI.skin = skin;
		GUI.Window(10, new Rect(0, 0, i_width, i_height), WindowFunction, string.Empty);
		GUI.BringWindowToFront(10);
	}
	
	public void WindowFunction (int windowID) {
		// Nothing is drawn unless b_hiRes is set. Both branches place the toggles at the same
		// positions inside the group and differ in group size, header placement and OK/Cancel row
		// height (665 versus 530).
		if (profile.b_hiRes) {
			if (profile.e_publisher != Publisher.iOS && profile.b_isAndroid == false) {
				GUI.BeginGroup(new Rect(i_width / 2-275, i_height / 2-400, 550, 800));
				GUI.Box(new Rect(0, 200, 550, 570), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(18, 16, 512, 256), t_headerHiRes);
				Graphics.DrawTexture(new Rect(151, -20, 248, 230), t_headerIconHiRes);
				GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_OptionsSettings", profile.language, 2));
				GUI.Label(new Rect(60, 280, 500, 65), dictionary.GetWord("M_OptionsTutorial", profile.language, 2), "labelLeft");
				
				// Cleared first so a change from earlier in the frame is not read as a click on
				// the first toggle.
				GUI.changed = false;
				b_tutorialOff = GUI.Toggle(new Rect(390, 295, 40, 40), b_tutorialOff, string.Empty, "toggleOff");
				// Each check forces the clicked side true and the other false, then clears
				// GUI.changed so the next toggle is tested alone. Example: tutorial on (On true,
				// Off false); clicking Off returns true, so Off becomes true and On false.
				// Clicking On while it is already on returns false, but changed is set, so On is
				// forced back to true and the choice cannot be cleared.
				if (GUI.changed == true) {b_tutorialOff = true; b_tutorialOn = false; GUI.changed = false;}
				
				b_tutorialOn = GUI.Toggle(new Rect(450, 295, 40, 40), b_tutorialOn, string.Empty, "toggleOn");
				if (GUI.changed == true) {b_tutorialOn = true; b_tutorialOff = false; GUI.changed = false;}
				
				GUI.Label(new Rect(60, 360, 500, 65), dictionary.GetWord("M_OptionsAutoSave", profile.language, 2), "labelLeft");
				b_autoSaveOff = GUI.Toggle(new Rect(390, 375, 40, 40), b_autoSaveOff, string.Empty, "toggleOff");
				if (GUI.changed == true) {b_autoSaveOff = true; b_autoSaveOn = false; GUI.changed = false;}
				
				b_autoSaveOn = GUI.Toggle(new Rect(450, 375, 40, 40), b_autoSaveOn, string.Empty, "toggleOn");
				if (GUI.changed == true) {b_autoSaveOn = true; b_autoSaveOff = false; GUI.changed = false;}
				
				// Label text is a literal here, not looked up through dictionary like the other
				// rows.
				GUI.Label(new Rect(60, 440, 500, 65), "Facebook", "labelLeft");
				b_facebookOff = GUI.Toggle(new Rect(390, 455, 40, 40), b_facebookOff, string.Empty, "toggleOff");
				if (GUI.changed == true) {b_facebookOff = true; b_facebookOn = false; GUI.changed = false;}
				
				b_facebookOn = GUI.Toggle(new Rect(450, 455, 40, 40), b_facebookOn, string.Empty, "toggleOn");
				if (GUI.changed == true) {b_facebookOn = true; b_facebookOff = false; GUI.changed = false;}
				
				if (GUI.Button (new Rect(354, 665, 64, 64), string.Empty, "buttonOK")) StartCoroutine(ButtonOK());
				if (GUI.Button (new Rect(132, 665, 64, 64), string.Empty, "buttonCancel")) StartCoroutine(ButtonCancel());
				GUI.EndGroup();
			} else {
				GUI.BeginGroup(new Rect(i_width / 2-275, i_height / 2-350, 550, 730));
				GUI.Box(new Rect(0, 200, 550, 435), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(75, 66, 400, 200), t_headerHiRes);
				Graphics.DrawTexture(new Rect(177, 30, 193, 180), t_headerIconHiRes);
				GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_OptionsSettings", profile.language, 2));
				GUI.Label(new Rect(60, 280, 500, 65), dictionary.GetWord("M_OptionsTutorial", profile.language, 2), "labelLeft");
				
				// Same radio-pair handling as the other branch, repeated for this layout.
				GUI.changed = false;
				b_tutorialOff = GUI.Toggle(new Rect(390, 295, 40, 40), b_tutorialOff, string.Empty, "toggleOff");
				if (GUI.changed == true) {b_tutorialOff = true; b_tutorialOn = false; GUI.changed = false;}
				
				b_tutorialOn = GUI.Toggle(new Rect(450, 295, 40, 40), b_tutorialOn, string.Empty, "toggleOn");
				if (GUI.changed == true) {b_tutorialOn = true; b_tutorialOff = false; GUI.changed = false;}
				
				GUI.Label(new Rect(60, 360, 500, 65), dictionary.GetWord("M_OptionsAutoSave", profile.language, 2), "labelLeft");			
				b_autoSaveOff = GUI.Toggle(new Rect(390, 375, 40, 40), b_autoSaveOff, string.Empty, "toggleOff");
				if (GUI.changed == true) {b_autoSaveOff = true; b_autoSaveOn = false; GUI.changed = false;}
				
				b_autoSaveOn = GUI.Toggle(new Rect(450, 375, 40, 40), b_autoSaveOn, string.Empty, "toggleOn");
				if (GUI.changed == true) {b_autoSaveOn = true; b_autoSaveOff = false; GUI.changed = false;}
							
				GUI.Label(new Rect(60, 440, 500, 65), "Facebook", "labelLeft");
				b_facebookOff = GUI.Toggle(new Rect(390, 455, 40, 40), b_facebookOff, string.Empty, "toggleOff");
				if (GUI.changed == true) {b_facebookOff = true; b_facebookOn = false; GUI.changed = false;}
				
				b_facebookOn = GUI.Toggle(new Rect(450, 455, 40, 40), b_facebookOn, string.Empty, "toggleOn");
				if (GUI.changed == true) {b_facebookOn = true; b_facebookOff = false; GUI.changed = false;}
				
				if (GUI.Button (new Rect(354, 530, 64, 64), string.Empty, "buttonOK")) StartCoroutine(ButtonOK());
				if (GUI.Button (new Rect(132, 530, 64, 64), string.Empty, "buttonCancel")) StartCoroutine(ButtonCancel());
				GUI.EndGroup();
			}
			// A click anywhere on the window outside the panel's controls runs Cancel.
			if (GUI.Button (new Rect(0, 0, i_width, i_height), string.Empty, "buttonEmpty")) StartCoroutine(ButtonCancel());	
		}
	}
	
	public IEnumerator ButtonOK()
	{
		float f_length = 0f;
		// Only the On flags are read; the new profile values are set before the click sound
		// starts.
		profile.b_autoSave = (b_autoSaveOn) ? true : false;	
		profile.b_tutorial = (b_tutorialOn) ? true : false;	
		profile.b_facebookEnabled = (b_facebookOn) ? true : false;	
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		// Waits for the clip length returned by PlayAudioClip before sending QuitMenu.
		yield return new WaitForSeconds(f_length);
		gameObject.SendMessage("QuitMenu");
	}
	
	public IEnumerator ButtonCancel()
	{
		float f_length = 0f;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		// Written back after the wait, undoing any change to these profile flags made since Start.
		profile.b_autoSave = b_autoSaveSave;	
		profile.b_tutorial = b_tutorialSave;	
		profile.b_facebookEnabled = b_facebookSave;	
		gameObject.SendMessage("QuitMenu");
	}
	
	public void Main () {}
}
