/*
 * Draws a full-screen language picker and applies the chosen language. Init switches on the toggle
 * that matches profile.language. WindowFunction draws six toggles and keeps at most one of them
 * on. A click on a toggle starts SelectLanguage, which sends Init with the new language to the
 * Dictionary object after the button sound. The same click starts ButtonOK, which closes the menu
 * and, if the language differs from profile.language, stores it and reloads the current building.
 * ButtonCancel sends the saved language back to the Dictionary before closing. Until Init runs,
 * every toggle is off and s_language is null.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class optionsMenu4 : MonoBehaviour {

	private GameObject	prof;
	private profile		properties;
	
	/// <summary>
	/// Size of the area the window covers. Start takes it from the screen, or from the global mod
	/// size when screen scaling is on.
	/// </summary>
	private int			i_width;
	private int			i_height;
	
	private bool		b_menuEnabled			=	false;
	private bool		b_buttonClicked			=	false;
	
	/// <summary>
	/// One flag per language toggle. Init and the click handlers keep at most one of them true.
	/// </summary>
	private bool		b_english				=	false;
	private bool		b_french				=	false;
	private bool		b_espanol				=	false;
	private bool		b_german				=	false;
	private bool		b_hungarian				=	false;
	private bool		b_russian				=	false;
	
	private GameObject	go_levelLoader			=	null;
	
	/// <summary>
	/// The language being previewed. Init sets it from profile.language, SelectLanguage changes it,
	/// and ButtonOK compares it with profile.language to decide whether to save and reload.
	/// </summary>
	private string		s_language;

	// REFERENCES
	
	public GUISkin	skin;
	
	public Texture	t_headerLowRes;
	public Texture	t_headerHiRes;
	public Texture	t_headerIconHiRes;
	
	public virtual void Start(){
		// A GameObject named profile must exist here. Otherwise prof is null and the GetComponent
		// call on the next line throws.
		prof		=	GameObject.Find("profile");
		properties	=	(profile)prof.GetComponent(typeof(profile));
		
		i_width		=	Screen.width;
		i_height	=	Screen.height;
		
		// With scaling on, layout uses the mod size, and OnGUI then multiplies all coordinates by
		// global.f_screenScale around the top-left corner.
		if (global.b_screenScaleMod) {
			i_width		=	global.i_modWidth;
			i_height	=	global.i_modHeight;
		}

		
	}

	/// <summary>
	/// Clears every flag, then turns on only the toggle for profile.language. The stored keys are
	/// "spanish" and "magyar", and any unrecognised language leaves all six off.
	/// </summary>
	public virtual void Init(){
		b_english = b_french = b_espanol = b_german = b_hungarian = b_russian = false;
		
		// read current language
		switch (profile.language)
		{
			case "english":
				b_english		=	true;
				break;
			case "french":
				b_french		=	true;
				break;
			case "spanish":
				b_espanol		=	true;
				break;
			case "german":
				b_german		=	true;
				break;
			case "magyar":
				b_hungarian		=	true;
				break;
			case "russian":
				b_russian		=	true;
				break;
		}
		
		s_language	=	profile.language;
	}

	public virtual void OnGUI()
	{
		if (global.b_screenScaleMod) 
			GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0, 0));

		GUI.skin	=	skin;
			
		
		// Window 10 covers the whole area. BringWindowToFront runs every OnGUI call, so this
		// window stays above other windows.
		GUI.Window(10, new Rect(0, 0, i_width, i_height), WindowFunction, string.Empty);
		
		GUI.BringWindowToFront(10);
	}

	/// <summary>
	/// Draws only when profile.b_hiRes is set, so otherwise the window is empty. The two layout
	/// conditions exclude each other: the desktop layout is used when neither iOS nor Android
	/// applies, and the mobile layout otherwise.
	/// </summary>
	public virtual void WindowFunction(int windowID){
		//	HIRES
		if (profile.b_hiRes) {
			//	DEFAULT (Mac & PC Standalone)
			if (profile.e_publisher != Publisher.iOS
				&& !profile.b_isAndroid)
			{
				// Centres a 550x800 group. For example, on a 1024x768 area it starts at
				// (1024/2-275, 768/2-400) = (237, -16).
				GUI.BeginGroup(new Rect(i_width/2 - 275, i_height/2 - 400, 550, 800));
					
					GUI.Box(new Rect(0, 200, 550, 570), string.Empty, "boxGreen");
					
					Graphics.DrawTexture(new Rect(19,16,512,256), t_headerHiRes);
					Graphics.DrawTexture(new Rect(151,-20,248,230), t_headerIconHiRes);
					
					GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_Language", s_language, 2));
					
					// Resetting here makes GUI.changed after the first toggle reflect only that
					// toggle. Each handler resets it again, so the next check is not triggered by
					// an earlier toggle.
					GUI.changed				=	false;
					b_english				=	GUI.Toggle(new Rect(41, 300, 128, 128), b_english, string.Empty, "english");
					if (GUI.changed) {
						// One click clears the other five flags, previews the language and closes
						// the menu through ButtonOK. Clicking the toggle that is already on turns
						// it off, but English is still selected.
						b_french = b_espanol = b_german = b_hungarian = b_russian = false;
						StartCoroutine(SelectLanguage("english"));
						
						GUI.changed = false;
						StartCoroutine(ButtonOK());

					}

					b_french				=	GUI.Toggle(new Rect(210, 300, 128, 128), b_french, string.Empty, "french");
					if (GUI.changed) {
						b_english = b_espanol = b_german = b_hungarian = b_russian = false;
						StartCoroutine(SelectLanguage("french"));
						
						GUI.changed = false;
						StartCoroutine(ButtonOK());
					}
					
					b_espanol				=	GUI.Toggle(new Rect(379, 300, 128, 128), b_espanol, string.Empty, "espanol");
					if (GUI.changed) {
						b_english = b_french = b_german = b_hungarian = b_russian = false;
						
						StartCoroutine(SelectLanguage("spanish"));
						
						GUI.changed = false;
						StartCoroutine(ButtonOK());
					}

					b_german				=	GUI.Toggle(new Rect(41, 450, 128, 128), b_german, string.Empty, "german");
					if (GUI.changed) {
						b_english = b_french = b_espanol = b_hungarian = b_russian = false;
						StartCoroutine(SelectLanguage("german"));
						
						GUI.changed = false;
						StartCoroutine(ButtonOK());
					}
					
					b_hungarian				=	GUI.Toggle(new Rect(210, 450, 128, 128), b_hungarian, string.Empty, "magyar");
					if (GUI.changed) {
						b_english = b_french = b_german = b_espanol = b_russian = false;
						StartCoroutine(SelectLanguage("magyar"));
						
						GUI.changed = false;
						StartCoroutine(ButtonOK());
					}

					b_russian			=	GUI.Toggle(new Rect(379, 450, 128, 128), b_russian, string.Empty, "russian");
					if (GUI.changed) {
						b_english = b_french = b_german = b_espanol = b_hungarian = false;
						StartCoroutine(SelectLanguage("russian"));
						
						GUI.changed = false;
						StartCoroutine(ButtonOK());
					}

					// OK and Cancel are drawn only in the desktop layout. On mobile, a toggle
					// click or a tap outside the panel closes the menu.
					if (GUI.Button(new Rect(354, 665, 64, 64), string.Empty, "buttonOK"))
						StartCoroutine(ButtonOK());

					if (GUI.Button(new Rect(132, 665, 64, 64), string.Empty, "buttonCancel"))
						StartCoroutine(ButtonCancel());

				GUI.EndGroup();
			}
				
				
			//	iOS & ANDROID
			
			if (profile.e_publisher == Publisher.iOS
				|| profile.b_isAndroid)
			{
				// Centres a 550x730 group. For example, on a 1024x768 area it starts at (237,
				// 768/2-350) = (237, 34).
				GUI.BeginGroup(new Rect(i_width/2 - 275, i_height/2 - 350, 550, 730));
				
				GUI.Box(new Rect(0, 200, 550, 435), string.Empty, "boxGreen");
				
				Graphics.DrawTexture(new Rect(75,66,400,200), t_headerHiRes);
				
				Graphics.DrawTexture(new Rect(177,30,193,180), t_headerIconHiRes);
				
				GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_Language", s_language, 2));
				
				GUI.changed				=	false;
				b_english				=	GUI.Toggle(new Rect(41, 300, 128, 128), b_english, string.Empty, "english");
				if (GUI.changed) {
					b_french = b_espanol = b_german = b_hungarian = b_russian = false;
						StartCoroutine(SelectLanguage("english"));
					
					GUI.changed = false;
					StartCoroutine(ButtonOK());
				}
				
				b_french				=	GUI.Toggle(new Rect(210, 300, 128, 128), b_french, string.Empty, "french");
				if (GUI.changed) {
					b_english = b_espanol = b_german = b_hungarian = b_russian = false;
						StartCoroutine(SelectLanguage("french"));
					
					GUI.changed = false;
					StartCoroutine(ButtonOK());
				}
				
				b_espanol				=	GUI.Toggle(new Rect(379, 300, 128, 128), b_espanol, string.Empty, "espanol");
				if (GUI.changed) {
					b_english = b_french = b_german = b_hungarian = b_russian = false;

					StartCoroutine(SelectLanguage("spanish"));

					GUI.changed = false;
					StartCoroutine(ButtonOK());
				}
				
				b_german				=	GUI.Toggle(new Rect(41, 450, 128, 128), b_german, string.Empty, "german");
				if (GUI.changed) {
					b_english = b_french = b_espanol = b_hungarian = b_russian = false;
					StartCoroutine(SelectLanguage("german"));
					
					GUI.changed = false;
					StartCoroutine(ButtonOK());
				}
				
				b_hungarian				=	GUI.Toggle(new Rect(210, 450, 128, 128), b_hungarian, string.Empty, "magyar");
				if (GUI.changed) {
					b_english = b_french = b_german = b_espanol = b_russian = false;
					StartCoroutine(SelectLanguage("magyar"));
					
					GUI.changed = false;
					StartCoroutine(ButtonOK());
				}
				
				b_russian			=	GUI.Toggle(new Rect(379, 450, 128, 128), b_russian, string.Empty, "russian");
				if (GUI.changed) {
					b_english = b_french = b_german = b_espanol = b_hungarian = false;
					StartCoroutine(SelectLanguage("russian"));
					
					GUI.changed = false;
					StartCoroutine(ButtonOK());
				}
				
				
				GUI.EndGroup();
			}

			// This button is drawn after the panel's controls, so it only gets clicks those
			// controls did not take. Any such click cancels.
			if (GUI.Button(new Rect(0, 0, i_width, i_height), string.Empty, "buttonEmpty"))
				StartCoroutine(ButtonCancel());
			
				
		}
	}

	public virtual IEnumerator SelectLanguage(string as_language){
		float	f_length					=	0;

		GameObject go_dictionary				=	null;
		// The wait below lasts for the length returned by PlayAudioClip, so the switch happens
		// once the click sound ends.
		f_length							=	profile.PlayAudioClip(
												"Button",
												this.transform.position,
												profile.f_soundVolume);
			
		yield return new WaitForSeconds(f_length);

		// WindowFunction looks up its label with s_language, so the header text follows this
		// language from now on.
		s_language							=	as_language;

		go_dictionary					=	GameObject.Find("Dictionary");
		go_dictionary.SendMessage("Init", as_language);
	}

	public virtual IEnumerator ButtonOK(){
		float	f_length				=	0;
			
		f_length						=	profile.PlayAudioClip("Button",
													this.transform.position,
													profile.f_soundVolume);
			
		yield return new WaitForSeconds(f_length);
		
		// SendMessage delivers QuitMenu to every component on this GameObject, before the language
		// is saved.
		gameObject.SendMessage("QuitMenu");
		
		// Only a real change is stored. PlayerPrefs key "language" and profile.language are
		// updated, then LevelLoader is asked to load profile.currentBuilding. Picking the current
		// language again saves and reloads nothing.
		if (s_language != profile.language) {
			
			PlayerPrefs.SetString("language", s_language);
			profile.language					=	s_language;
		
			go_levelLoader						=	GameObject.Find("LevelLoader");
			go_levelLoader.SendMessage("LoadLevelName", profile.currentBuilding);
		}
	}

	public virtual IEnumerator ButtonCancel(){
		float	f_length				=	0;

		GameObject go_dictionary			=	null;
		go_dictionary						=	GameObject.Find("Dictionary");
		// Undoes any preview from SelectLanguage at once, before the sound plays. s_language keeps
		// the previewed value until Init runs again.
		go_dictionary.SendMessage("Init", profile.language);
		
		f_length						=	profile.PlayAudioClip("Button",
													this.transform.position,
													profile.f_soundVolume);
		
		yield return new WaitForSeconds(f_length);
		
		gameObject.SendMessage("QuitMenu");
	}
}
