/*
 * Shows a full-screen sound options window whose music and sound-effect sliders write straight
 * into the shared profile volumes while the menu is open. OnEnable records the layout size and
 * snapshots both volumes. OnGUI then opens window 10 each frame and pushes the current sound
 * volume to objects tagged SoundFX whenever a control changed. OK and Cancel each play the button
 * clip, wait for its length and send QuitMenu to this object. Cancel first writes the snapshot
 * back and reapplies it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class optionsMenu2 : MonoBehaviour
{
	
	private GameObject prof;
	private profile properties;
	
	private int i_width; 
	private int i_height;
	
	private bool b_menuEnabled;
	
	/// <summary>
	/// Volumes captured in OnEnable so Cancel can restore them. They are retaken each time the
	/// component is enabled, so they hold the values from when the menu was opened.
	/// </summary>
	private float f_musicVolumeSave;
	private float f_soundVolumeSave;
	
	public GUISkin skin;
	
	public Texture t_headerLowRes;
	public Texture t_headerHiRes;
	public Texture t_headerIconHiRes;
	
	public void OnEnable() 
	{
		i_width = Screen.width; 
		i_height = Screen.height;
		
		// With screen scaling on, layout uses the mod size, and OnGUI scales the GUI matrix by
		// f_screenScale around the top-left corner so these coordinates map onto the real screen.
		if (global.b_screenScaleMod) {
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		
		prof = GameObject.Find("profile");
		properties = (profile) prof.GetComponent(typeof(profile));
		f_musicVolumeSave = profile.f_musicVolume;
		f_soundVolumeSave = profile.f_soundVolume;
	}
	
	public void OnGUI()
	{		
		if (global.b_screenScaleMod) GUIUtility.ScaleAroundPivot (new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0, 0));
		
		GUI.skin = skin;
		GUI.Window(10, new Rect(0, 0, i_width, i_height), WindowFunction, string.Empty);
		GUI.BringWindowToFront(10);
		
		// GUI.changed is set after a slider moved this frame, so sound effects follow the slider
		// live; the music value is only stored in the profile here.
		if (GUI.changed) SetFXVolume("SoundFX", profile.f_soundVolume);
	}
	
	public void WindowFunction (int windowID) {
		// Nothing is drawn unless profile.b_hiRes is set. Both branches center a 550-wide group:
		// on a 1024-wide layout its x is 1024/2-275 = 237. The iOS/Android branch uses a shorter
		// group and a smaller header.
		if (profile.b_hiRes) {
			if (profile.e_publisher != Publisher.iOS && profile.b_isAndroid == false) {
				GUI.BeginGroup(new Rect(i_width / 2-275, i_height / 2-400, 550, 800));
				GUI.Box(new Rect(0, 200, 550, 570), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(18, 16, 512, 256), t_headerHiRes);
				Graphics.DrawTexture(new Rect(151, -20, 248, 230), t_headerIconHiRes);
				GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_OptionsSound", profile.language, 2));
				GUI.Label(new Rect(60, 280, 500, 65), dictionary.GetWord("M_OptionsMusic", profile.language, 2), "labelLeft");
				profile.f_musicVolume = GUI.HorizontalSlider(new Rect(40, 330, 470, 128), profile.f_musicVolume, 0f, 1f, "hSlider", "thumbMusic");
				GUI.Label(new Rect(60, 460, 500, 65), dictionary.GetWord("M_OptionsSoundFX", profile.language, 2), "labelLeft");
				profile.f_soundVolume = GUI.HorizontalSlider(new Rect(40, 510, 470, 128), profile.f_soundVolume, 0f, 1f, "hSlider", "thumbSound");
				if (GUI.Button (new Rect(354, 665, 64, 64), string.Empty, "buttonOK")) StartCoroutine(ButtonOK());
				if (GUI.Button (new Rect(132, 665, 64, 64), string.Empty, "buttonCancel")) StartCoroutine(ButtonCancel());
				GUI.EndGroup();
			} else {
				GUI.BeginGroup(new Rect(i_width / 2-275, i_height / 2-350, 550, 730));
				GUI.Box(new Rect(0, 200, 550, 435), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(75, 66, 400, 200), t_headerHiRes);
				Graphics.DrawTexture(new Rect(177, 30, 193, 180), t_headerIconHiRes);
				GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_OptionsSound", profile.language, 2));
				GUI.Label(new Rect(60, 270, 500, 65), dictionary.GetWord("M_OptionsMusic", profile.language, 2), "labelLeft");
				profile.f_musicVolume = GUI.HorizontalSlider(new Rect(160, 280, 380, 128), profile.f_musicVolume, 0f, 1f, "hSlider", "thumbMusic");
				GUI.Label(new Rect(60, 400, 500, 65), dictionary.GetWord("M_OptionsSoundFX", profile.language, 2), "labelLeft");
				profile.f_soundVolume = GUI.HorizontalSlider(new Rect(160, 410, 380, 128), profile.f_soundVolume, 0f, 1f, "hSlider", "thumbSound");
				if (GUI.Button (new Rect(354, 535, 64, 64), string.Empty, "buttonOK")) StartCoroutine(ButtonOK());
				if (GUI.Button (new Rect(132, 535, 64, 64), string.Empty, "buttonCancel")) StartCoroutine(ButtonCancel());
				GUI.EndGroup();
			}
			// A full-window button drawn after the group, so a click outside the panel's controls
			// runs the cancel path.
			if (GUI.Button (new Rect(0, 0, i_width, i_height), string.Empty, "buttonEmpty")) StartCoroutine(ButtonCancel());	
		}
	}
	
	/// <summary>
	/// Sets the AudioSource volume on every active object with the given tag; with no tagged
	/// objects the loop does nothing.
	/// </summary>
	public void SetFXVolume(string as_type, float af_volume)
	{
		GameObject[] fx = null;
		fx = GameObject.FindGameObjectsWithTag(as_type);
		foreach(GameObject o in fx) o.audio.volume = af_volume;
	}

	public IEnumerator ButtonOK()
	{
		float f_length = 0f;
		// The returned clip length becomes the delay, so QuitMenu is sent only after the click has
		// had time to play.
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		gameObject.SendMessage("QuitMenu");
	}
	
	public IEnumerator ButtonCancel()
	{
		float f_length = 0f;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		// Restoring after the wait keeps the edited volumes in effect while the click sound plays.
		profile.f_musicVolume = f_musicVolumeSave;
		profile.f_soundVolume = f_soundVolumeSave;
		SetFXVolume("SoundFX", profile.f_soundVolume);
		gameObject.SendMessage("QuitMenu");
	}
	
	public void Main () {}
}
