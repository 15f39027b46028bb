/*
 * Draws the character-select screen and starts a new game with the chosen character. OnGUI draws
 * only when profile.b_hiRes is set. It uses a large layout when the height, scaled if required, is
 * at least 768 and a smaller one otherwise. Both buttons run CharacterSelected, which stores the
 * choice, plays the button sound, waits, then calls NewGame and auto-saves if enabled. b_selected
 * disables the buttons after a click and is reset in OnEnable.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class characterMenu : MonoBehaviour {
	public Texture t_background;
	public Texture t_header;
	public GUISkin skin;
	public GameObject go_saveMenu;
	private int i_width;
	private int i_height;
	private GameObject prof;
	private profile properties;
	private bool b_selected;
	
	public virtual void Start() {
		i_width = Screen.width;
		i_height = Screen.height;
		if (global.b_screenScaleMod) {
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		prof = GameObject.Find("profile");
		properties = ((profile)(prof.GetComponent(typeof(profile))));
	}
	
	public virtual void OnEnable() {
		b_selected = false;
	}
	
	public virtual IEnumerator CharacterSelected(string as_character) {
		float f_length;
		// Set before the wait so both buttons are greyed out during the sound; otherwise a second
		// click could start another coroutine and call NewGame twice.
		b_selected = true;
		profile.s_character = as_character;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		// Waits for the number of seconds PlayAudioClip returns before starting the game.
		yield return new WaitForSeconds(f_length);
		properties.NewGame();
		if (profile.b_autoSave) {
			properties.DoAutoSave();
		}
	}
	
	public virtual void OnGUI() {
		GUI.skin = skin;
		if (profile.b_hiRes) {
			if (global.b_screenScaleMod) {
				GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0, 0));
			}
			// Background is drawn at 4:3, e.g. width 1024 gives height 768, shifted up by
			// f_bgOffsetY.
			GUI.DrawTexture(new Rect(0, -global.f_bgOffsetY, i_width, (i_width * 0.75f)), t_background);
			if (i_height >= 768) {
				// Centres a 1024×800 group: at 1280×1024 its corner is (128, 112), using integer
				// division.
				GUI.BeginGroup(new Rect((i_width / 2) - 512, (i_height / 2) - 400, 1024, 800));
				GUI.Box(new Rect(25, 153, 974, 600), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(0, 18, 1024, 256), t_header);
				GUI.Label(new Rect(112, 145, 800, 65), dictionary.GetWord("M_SelectCharacter", profile.language, 2));
				GUI.enabled = !b_selected;
				if (GUI.Button(new Rect(190, 240, 230, 460), string.Empty, "buttonGirl")) {
					StartCoroutine(CharacterSelected("Girl"));
				}
				if (GUI.Button(new Rect(605, 240, 230, 460), string.Empty, "buttonBoy")) {
					StartCoroutine(CharacterSelected("Boy"));
				}
				// Restores GUI.enabled so controls drawn after this group are not greyed out.
				GUI.enabled = true;
				GUI.EndGroup();
			}
			else {
				GUI.BeginGroup(new Rect((i_width / 2) - 480, (i_height / 2) - 315, 960, 620));
				GUI.Box(new Rect(60, 120, 840, 480), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(80, 15, 800, 200), t_header);
				GUI.Label(new Rect(80, 100, 800, 65), dictionary.GetWord("M_SelectCharacter", profile.language, 2));
				GUI.enabled = !b_selected;
				if (GUI.Button(new Rect(190, 200, 175, 350), string.Empty, "buttonGirl")) {
					StartCoroutine(CharacterSelected("Girl"));
				}
				if (GUI.Button(new Rect(605, 200, 175, 350), string.Empty, "buttonBoy")) {
					StartCoroutine(CharacterSelected("Boy"));
				}
				GUI.enabled = true;
				GUI.EndGroup();
			}
		}
	}
}
