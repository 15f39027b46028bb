/*
 * Draws a full-screen options menu with Unity's immediate-mode GUI and sends each button press to
 * a coroutine. Start caches the drawing size and the profile component, and OnGUI opens window 10
 * each frame. Its WindowFunction picks one of three layouts from profile.b_hiRes and the platform.
 * Each menu coroutine plays a click sound, waits for the clip's length, then activates the
 * matching sub-menu object and deactivates this one. Back instead saves options through the cached
 * profile component and sends QuitMenu.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class optionsMenu : MonoBehaviour
{
	/// <summary>
	/// Found by the name "profile" in Start; properties is its profile component and is used only
	/// by Back to save options, so Start must have run before Back.
	/// </summary>
	private GameObject prof;

	private profile properties;

	public GUISkin skin;

	public Texture t_headerLowRes;

	public Texture t_headerHiRes;

	public GameObject go_optionsGraphics;

	public GameObject go_optionsSound;

	public GameObject go_optionsSettings;

	public GameObject go_optionsFacebook;

	public Texture t_headerIconHiRes;

	/// <summary>
	/// Width and height of the GUI drawing area; with the screen-scale mod on, Start takes them
	/// from global instead of the real screen.
	/// </summary>
	private int i_width;

	private int i_height;
    public virtual void Awake()
    {
        // Detaching children at wake-up means they no longer inherit this object's active state,
        // so they stay active when the menu coroutines deactivate this object.
        transform.DetachChildren();
    }
	public virtual void Start()
	{
		i_width = UnityEngine.Screen.width;
		i_height = UnityEngine.Screen.height;
		if (global.b_screenScaleMod)
		{
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
	}

	public virtual void OnGUI()
	{
		if (global.b_screenScaleMod)
		{
			// Scales every later GUI coordinate by f_screenScale about the top-left corner, so the
			// layout below is written in unscaled units.
			GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0f, 0f));
		}
		GUI.skin = skin;
		Rect rect = new Rect(0f, 0f, (float)i_width, (float)i_height);
		// Window 10 covers the whole area, and BringWindowToFront keeps it above other GUI windows
		// each frame.
		GUI.Window(10, rect, WindowFunction, string.Empty, "windowEmpty");
		GUI.BringWindowToFront(10);
	}
	/**
	 * Sets up the GUI
	 */
	public virtual void WindowFunction(int windowID)
	{
		Rect position;
		// Hi-res builds on iOS or Android get a shorter layout without the Graphics button, other
		// hi-res builds get the full layout, and low-res builds use the full layout with the
		// low-res header.
		if (profile.b_hiRes)
		{
			if (profile.e_publisher != Publisher.iOS && !profile.b_isAndroid)
			{
			// Centres a 550 by 800 group with integer division; for example, at 1920 by 1080 the
			// group starts at x = 960 - 275 = 685 and y = 540 - 400 = 140.
			position = new Rect((float)(i_width / 2 - 275), (float)(i_height / 2 - 400), 550f, 800f);
				GUI.BeginGroup(position);
			position = new Rect(0f, 200f, 550f, 535f);
				GUI.Box(position, string.Empty, "boxGreen");
			position = new Rect(19f, 16f, 512f, 256f);
				Graphics.DrawTexture(position, t_headerHiRes);
			position = new Rect(151f, -20f, 248f, 230f);
				Graphics.DrawTexture(position, t_headerIconHiRes);
			position = new Rect(0f, 200f, 550f, 65f);
				GUI.Label(position, dictionary.GetWord("M_Options", profile.language, 2));
			// Buttons are 70 units tall and step down 80 units each, starting at 285 inside the
			// group.
			position = new Rect(40f, 285f, 470f, 70f);
				if (GUI.Button(position, dictionary.GetWord("M_Graphics", profile.language, 2), "buttonEmpty"))
				{
					StartCoroutine(GraphicsMenu());
				}
			position = new Rect(40f, 365f, 470f, 70f);
				if (GUI.Button(position, dictionary.GetWord("M_Sound", profile.language, 2), "buttonEmpty"))
				{
					StartCoroutine(SoundMenu());
				}
			position = new Rect(40f, 445f, 470f, 70f);
				if (GUI.Button(position, dictionary.GetWord("M_Settings", profile.language, 2), "buttonEmpty"))
				{
					StartCoroutine(SettingsMenu());
				}
			position = new Rect(40f, 525f, 470f, 70f);
				if (GUI.Button(position, dictionary.GetWord("M_Language", profile.language, 2), "buttonEmpty"))
				{
					StartCoroutine(LanguageMenu());
				}
			position = new Rect(40f, 605f, 470f, 70f);
				if (GUI.Button(position, dictionary.GetWord("M_Back", profile.language, 2), "buttonEmpty"))
				{
					StartCoroutine(Back());
				}
				GUI.EndGroup();
			}
			else
			{
			// This group is 730 tall and centred with an offset of 350; the box is 100 shorter
			// because the mobile layout has one fewer button.
			position = new Rect((float)(i_width / 2 - 275), (float)(i_height / 2 - 350), 550f, 730f);
				GUI.BeginGroup(position);
			position = new Rect(0f, 200f, 550f, 435f);
				GUI.Box(position, string.Empty, "boxGreen");
			position = new Rect(75f, 66f, 400f, 200f);
				Graphics.DrawTexture(position, t_headerHiRes);
			position = new Rect(177f, 30f, 193f, 180f);
				Graphics.DrawTexture(position, t_headerIconHiRes);
			position = new Rect(0f, 200f, 550f, 65f);
				GUI.Label(position, dictionary.GetWord("M_Options", profile.language, 2));
			position = new Rect(40f, 285f, 470f, 70f);
					if (GUI.Button(position, dictionary.GetWord("M_Sound", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(SoundMenu());
					}
			position = new Rect(40f, 365f, 470f, 70f);
					if (GUI.Button(position, dictionary.GetWord("M_Settings", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(SettingsMenu());
					}
			position = new Rect(40f, 445f, 470f, 70f);
					if (GUI.Button(position, dictionary.GetWord("M_Language", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(LanguageMenu());
					}
			position = new Rect(40f, 525f, 470f, 70f);
					if (GUI.Button(position, dictionary.GetWord("M_Back", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(Back());
					}
				GUI.EndGroup();
			}
		}
		else
		{
			// Same geometry as the desktop hi-res layout; only the header texture differs.
			position = new Rect((float)(i_width / 2 - 275), (float)(i_height / 2 - 400), 550f, 800f);
			GUI.BeginGroup(position);
			position = new Rect(0f, 200f, 550f, 535f);
			GUI.Box(position, string.Empty, "boxGreen");
			position = new Rect(19f, 16f, 512f, 256f);
			Graphics.DrawTexture(position, t_headerLowRes);
			position = new Rect(151f, -20f, 248f, 230f);
			Graphics.DrawTexture(position, t_headerIconHiRes);
			position = new Rect(0f, 200f, 550f, 65f);
			GUI.Label(position, dictionary.GetWord("M_Options", profile.language, 2));
			position = new Rect(40f, 285f, 470f, 70f);
			if (GUI.Button(position, dictionary.GetWord("M_Graphics", profile.language, 2), "buttonEmpty"))
			{
				StartCoroutine(GraphicsMenu());
			}
			position = new Rect(40f, 365f, 470f, 70f);
			if (GUI.Button(position, dictionary.GetWord("M_Sound", profile.language, 2), "buttonEmpty"))
			{
				StartCoroutine(SoundMenu());
			}
			position = new Rect(40f, 445f, 470f, 70f);
			if (GUI.Button(position, dictionary.GetWord("M_Settings", profile.language, 2), "buttonEmpty"))
			{
				StartCoroutine(SettingsMenu());
			}
			position = new Rect(40f, 525f, 470f, 70f);
			if (GUI.Button(position, dictionary.GetWord("M_Language", profile.language, 2), "buttonEmpty"))
			{
				StartCoroutine(LanguageMenu());
			}
			position = new Rect(40f, 605f, 470f, 70f);
			if (GUI.Button(position, dictionary.GetWord("M_Back", profile.language, 2), "buttonEmpty"))
			{
				StartCoroutine(Back());
			}
			GUI.EndGroup();
		}
		// Drawn after the menu buttons, so those take clicks first; any other click in the window,
		// even one on the green box, runs Back.
		position = new Rect(0f, 0f, (float)i_width, (float)i_height);
		if (GUI.Button(position, string.Empty, "buttonEmpty"))
		{
			StartCoroutine(Back());
		}
	}

	/**
	 * Button Function - Graphics options menu
	 */
	public virtual IEnumerator GraphicsMenu()
	{
		float f_length = 0f;
		// PlayAudioClip returns the clip length, and waiting that long lets the click sound finish
		// before this menu disappears.
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		go_optionsGraphics.SetActive(true);
		gameObject.SetActive(false);
	}

	/**
	 * Button Function - Sound options menu
	 */
	public virtual IEnumerator SoundMenu()
	{
		float f_length = 0f;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		go_optionsSound.SetActive(true);
		gameObject.SetActive(false);
	}

	/**
	 * Button Function - Settings options menu
	 */
	public virtual IEnumerator SettingsMenu()
	{
		float f_length = 0f;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		go_optionsSettings.SetActive(true);
		gameObject.SetActive(false);
	}

	/**
	 * Button Function - Language options menu
	 */
	public virtual IEnumerator LanguageMenu()
	{
		float f_length = 0f;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		// The object is activated before Init is sent; SendMessage here has no DontRequireReceiver
		// option, so a component on it is expected to handle Init.
		go_optionsFacebook.SetActive(true);
		go_optionsFacebook.SendMessage("Init");
		gameObject.SetActive(false);
	}

	/**
	 * Button Function - Back to main menu options
	 */
	public virtual IEnumerator Back()
	{
		float f_length = 0f;
		// Options are saved at once, before the click sound and the wait.
		properties.SaveOptions();
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		// QuitMenu goes to this same object, and DontRequireReceiver avoids an error if nothing
		// handles it; unlike the other buttons, this one does not deactivate the menu itself.
		gameObject.SendMessage("QuitMenu", SendMessageOptions.DontRequireReceiver);
	}
		
	public virtual void Main()
	{
	}
}
