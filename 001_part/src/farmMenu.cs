/*
 * Draws the farm menu with Unity's immediate-mode GUI and routes its buttons to other menu
 * objects. Start sizes the full-screen window and finds the profile component, and OnGUI draws the
 * window each frame along with a fade overlay that quits the application once it is opaque. Each
 * button starts a coroutine that plays the click sound, waits for its length, then enables the
 * chosen menu and disables this one. Quitting the game puts a yes/no question on the Tutorial
 * object and registers this object as the caller, and SetAnswer handles the replies.
 */
using System;
using UnityEngine;
using System.Collections;


[Serializable]
public class farmMenu : MonoBehaviour
{
    public GameObject go_options;
    public GameObject go_loadMenu;
    public GameObject go_saveMenu;
    public GameObject go_storeMenu;
    private GameObject prof;
    private profile properties;
    private GameObject go_tutorial;
    private bool b_gui = true;
    /// <summary>
    /// Counts the answers received by SetAnswer; QuitMenu2 sets it back to 0.
    /// </summary>
    private int i_answerIdx;
    public GUISkin skin;
    private int i_width;
    private int i_height;
    private bool b_fade;
    private float f_alpha;
    public Texture t_headerHiRes;
    public Texture t_headerIconHiRes;
    public Texture t_texture;
    /// <summary>
    /// Vertical shift for the hi-res mobile layout when the store button is hidden.
    /// </summary>
    private int i_storeHeightChange;

    void Start()
    {
        // With the store slot at 465 hidden, a shift of 35 moves Save, Load and Options to 290,
        // 360 and 430 and moves Quit menu up to 500, so the four 70-pixel buttons stack without a
        // gap.
        if(profile.e_publisher == Publisher.OperaAndroid)
            i_storeHeightChange = 35;
        else
            i_storeHeightChange = 0;

        i_width = Screen.width;
        i_height = Screen.height;

        // The window then covers the scaled virtual size instead of the real screen, matching the
        // scale applied in OnGUI.
        if(@global.b_screenScaleMod)
        {
            i_width = @global.i_modWidth;
            i_height = @global.i_modHeight;
        }

        prof = GameObject.Find("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
    }

    void OnGUI()
    {
        if(@global.b_screenScaleMod)
            GUIUtility.ScaleAroundPivot(new Vector2(@global.f_screenScale, @global.f_screenScale), new Vector2(0,0));

        if(b_gui)
        {
            GUI.skin = skin;
            // Window 10 spans the whole screen with an empty style, and BringWindowToFront keeps
            // it above other windows.
            GUI.Window(10, new Rect(0, 0, i_width, i_height), WindowFunction, string.Empty, "windowEmpty");
            GUI.BringWindowToFront(10);
        }

        if(b_fade)
        {
            GUI.depth = -11;
            f_alpha = guiGlobal.Fade(1, 1.0f, f_alpha, 1);
            GUI.color = new Color(Color.white.r, Color.white.g, Color.white.b, f_alpha);
            GUI.DrawTexture(new Rect(0, 0, i_width, i_height), t_texture);
            // Once the overlay is opaque the application quits; SetAnswer sets alpha to 1 when it
            // starts the fade.
            if(f_alpha >= 1)
                Application.Quit();
        }
    }

    void WindowFunction(int windowID)
    {
        if(profile.b_hiRes)
        {
            if(profile.e_publisher == Publisher.iOS || profile.b_isAndroid)
            {
                GUI.BeginGroup(new Rect(i_width/2 - 275, i_height/2 - 340, 550, 710));
                GUI.Box(new Rect(0, 185, 550, 450), string.Empty, "boxGreen");
                Graphics.DrawTexture(new Rect(50, 32, 450, 225), t_headerHiRes);
                Graphics.DrawTexture(new Rect(166, 0, 218, 202), t_headerIconHiRes);   
                GUI.Label(new Rect(0, 185, 550, 65), dictionary.GetWord("M_Title01", profile.language, 2));
			
                if(GUI.Button(new Rect(40, 255 + i_storeHeightChange, 470, 70), dictionary.GetWord("M_SaveGame", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(SaveGameMenu());
			
                if(GUI.Button(new Rect(40, 325 + i_storeHeightChange, 470, 70), dictionary.GetWord("M_LoadGame", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(LoadGameMenu());
			
                if(GUI.Button(new Rect(40, 395 + i_storeHeightChange, 470, 70), dictionary.GetWord("M_Options", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(OptionsMenu());

                // The && short-circuits, so for OperaAndroid the store button is not drawn at all,
                // rather than drawn and ignored.
                if(profile.e_publisher != Publisher.OperaAndroid && GUI.Button(new Rect(40, 465, 470, 70), dictionary.GetWord("StoreTitle", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(StoreMenu());

                if(GUI.Button(new Rect(40, 535 - i_storeHeightChange, 470, 70), dictionary.GetWord("M_QuitMenu", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(QuitMenu2());

                GUI.EndGroup();

                // This second group pins the achievements button and the quit-game button to the
                // bottom-left corner, 177 pixels above the bottom edge.
                GUI.BeginGroup(new Rect(7, i_height-177, 150, 170));
                if(GUI.Button(new Rect(35,0,80,80), string.Empty, "gpgLogo"))
                    prof.SendMessage("OpenAchievements", SendMessageOptions.DontRequireReceiver);

                GUI.Box(new Rect(0, 100, 150, 70), string.Empty, "boxRedLite02");
                if(GUI.Button(new Rect(0, 100, 150, 70), dictionary.GetWord("M_QuitGame", profile.language, 2), "label30YellowCenter"))
                    StartCoroutine(QuitGameMenu());
                GUI.EndGroup();
            }
            else
            {
                GUI.BeginGroup(new Rect(i_width/2 - 275, i_height/2 - 400, 550, 800));
                GUI.Box(new Rect(0, 220, 550, profile.e_publisher == Publisher.Google ? 450 : 520), string.Empty, "boxGreen");
                Graphics.DrawTexture(new Rect(19, 36, 512, 256), t_headerHiRes);
                Graphics.DrawTexture(new Rect(151, 0, 248, 230), t_headerIconHiRes);   
                GUI.Label(new Rect(0, 220, 550, 65), dictionary.GetWord("M_Title01", profile.language, 2));

                // Save and Load are shown disabled in the demo. GUI.enabled must be restored
                // before Options, or every later control would be disabled too.
                if(profile.b_demo)
                    GUI.enabled = false;
			
                if(GUI.Button(new Rect(40, 305, 470, 70), dictionary.GetWord("M_SaveGame", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(SaveGameMenu());
			
                if(GUI.Button(new Rect(40, 385, 470, 70), dictionary.GetWord("M_LoadGame", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(LoadGameMenu());

                if(profile.b_demo)
                    GUI.enabled = true;
			
                if(GUI.Button(new Rect(40, 465, 470, 70), dictionary.GetWord("M_Options", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(OptionsMenu());

                if(GUI.Button(new Rect(40, 545, 470, 70), dictionary.GetWord("M_QuitMenu", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(QuitMenu2());

                // For Google the quit-game button is left out, along with the lower 70 pixels of
                // the green box.
                if(profile.e_publisher != Publisher.Google && GUI.Button(new Rect(40, 625, 470, 70), dictionary.GetWord("M_QuitGame", profile.language, 2), "buttonEmpty"))
                    StartCoroutine(QuitGameMenu());

                GUI.EndGroup();
            }

            // This button is drawn last and covers the whole window, so it gets the clicks the
            // earlier buttons did not take, and clicking anywhere else closes the menu.
            if(GUI.Button(new Rect(0, 0, i_width, i_height), string.Empty, "buttonEmpty"))
                StartCoroutine(QuitMenu2());
        }
    }

    /// <summary>
    /// The click sound finishes before the menus switch. This object is disabled last, because
    /// disabling it also stops its coroutines.
    /// </summary>
    IEnumerator LoadGameMenu()
    {
        float f_length = 0;

        f_length = profile.PlayAudioClip("Button", this.transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_length);
        go_loadMenu.SetActive(true);
        this.gameObject.SetActive(false);
    }

    IEnumerator SaveGameMenu()
    {
        float f_length = 0;

        f_length = profile.PlayAudioClip("Button", this.transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_length);
        go_saveMenu.SetActive(true);
        this.gameObject.SetActive(false);
    }

    IEnumerator OptionsMenu()
    {
        float f_length = 0;

        f_length = profile.PlayAudioClip("Button", this.transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_length);
        go_options.SetActive(true);
        this.gameObject.SetActive(false);
    }

    IEnumerator StoreMenu()
    {
        float f_length = 0;

        f_length = profile.PlayAudioClip("Button", this.transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_length);
        go_storeMenu.SetActive(true);
        this.gameObject.SetActive(false);
    }

    IEnumerator QuitMenu2()
    {
        float f_length = 0;

        f_length = profile.PlayAudioClip("Button", this.transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_length);

        // Passes closing to any QuitMenu receiver on this object and resets the answer count for
        // the next quit question.
        this.gameObject.SendMessage("QuitMenu", SendMessageOptions.DontRequireReceiver);
        i_answerIdx = 0;
    }

    IEnumerator QuitGameMenu()
    {
        float f_length = 0;
		
		f_length = profile.PlayAudioClip("Button", this.transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_length);

        go_tutorial = GameObject.Find("Tutorial");
        go_tutorial.SendMessage("InitYesNo", dictionary.GetWord("M_QuitGameQuestion", profile.language, 3));
        go_tutorial.SendMessage("RegisterCaller", this.gameObject);
        // Hides this menu's window while the question is showing; a No answer turns it back on.
        b_gui = false;
    }

    /// <summary>
    /// The first answer after a reset decides: yes quits at once, and no closes the menu and
    /// restores the window. A second answer that arrives before QuitMenu2 resets the count saves to
    /// the current slot if it is yes, then starts the quitting fade. Any later answer does nothing.
    /// </summary>
    void SetAnswer(bool ab_value)
    {
        i_answerIdx++;
        if(i_answerIdx == 1)
        {
            if(ab_value)
            {
                Debug.Log("-- quit");
                Application.Quit();
            }
            else
            {
                StartCoroutine(QuitMenu2());
                b_gui = true;
            }
        }

        if(i_answerIdx == 2)
        {
            if(ab_value)
                properties.SaveGame(properties.i_currentSaveIdx);
            f_alpha = 1f;
            b_fade = true;
        }
    }

    void Main ()
    {    
    }
}
