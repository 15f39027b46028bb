/*
 * Draws a fading language picker over a background. When a flag is clicked, it plays a button
 * sound and waits for it to end. It then stores the language, activates the menu and profile
 * objects, hides itself and asks the dictionary object to load that language. Start fixes the
 * layout size from the screen or from the global scaled size, and OnEnable reloads saved options
 * and turns on the music object. Nothing is drawn unless profile.b_hiRes is set.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class languageMenu : UnityEngine.MonoBehaviour
{
    public GameObject go_menu;

    public GameObject prof;

    public Texture t_background;

    public GUISkin gui_skin;

    public GameObject go_dictionary;

    public GameObject go_musicCenter;

    private profile properties;

    private int i_width;

    private int i_height;

    private int i_groupWidth;

    private float f_alpha;

    public languageMenu()
    {
    }

    public virtual void Start()
    {
        properties = (profile)prof.GetComponent(typeof(profile));
        // The group fits six 128-pixel buttons with five 25.6-pixel gaps: 6 × 128 + 5 × 25.6 = 768
        // + 128 = 896. The group rectangle below centres it using this width.
        i_groupWidth = 896;
        i_width = UnityEngine.Screen.width;
        i_height = UnityEngine.Screen.height;
        if (@global.b_screenScaleMod)
        {
            i_width = @global.i_modWidth;
            i_height = @global.i_modHeight;
        }
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = gui_skin;
        if (profile.b_hiRes)
        {
            if (@global.b_screenScaleMod)
            {
                UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(@global.f_screenScale, @global.f_screenScale), new UnityEngine.Vector2(0f, 0f));
            }
            // The alpha is applied before Fade advances it, so each frame draws with the value
            // from the previous frame, starting at 0.
            guiGlobal.SetAlpha(f_alpha);
            f_alpha = guiGlobal.Fade(1, 1, f_alpha, 2);
            // The background spans the layout width at a 4:3 height, so 1024 wide gives 768 high,
            // and it is shifted up by the global offset.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f - @global.f_bgOffsetY, i_width, i_width * 0.75f), t_background);
            // The row starts at 65% of the layout height. Each button has its label at y 128
            // inside the 158-pixel-high group.
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((i_width - i_groupWidth) / 2, i_height * 0.65f, i_groupWidth, 158f));
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f, 0f, 128f, 128f), string.Empty, "english"))
            {
                StartCoroutine_Auto(SelectLanguage("english"));
            }
            UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 128f, 128f, 30f), "English", "label");
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f + 128f + 25.6f, 0f, 128f, 128f), string.Empty, "french"))
            {
                StartCoroutine_Auto(SelectLanguage("french"));
            }
            UnityEngine.GUI.Label(new UnityEngine.Rect(0f + 128f + 25.6f, 128f, 128f, 30f), "Française", "label");
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f + 128f + 25.6f + 128f + 25.6f, 0f, 128f, 128f), string.Empty, "espanol"))
            {
                // This button uses the espanol style but passes spanish as the language name.
                StartCoroutine_Auto(SelectLanguage("spanish"));
            }
            UnityEngine.GUI.Label(new UnityEngine.Rect(0f + 128f + 25.6f + 128f + 25.6f, 128f, 128f, 30f), "Español", "label");
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f, 0f, 128f, 128f), string.Empty, "german"))
            {
                StartCoroutine_Auto(SelectLanguage("german"));
            }
            UnityEngine.GUI.Label(new UnityEngine.Rect(0f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f, 128f, 128f, 30f), "Deutsch", "label");
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f, 0f, 128f, 128f), string.Empty, "magyar"))
            {
                StartCoroutine_Auto(SelectLanguage("magyar"));
            }
            UnityEngine.GUI.Label(new UnityEngine.Rect(0f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f, 128f, 128f, 30f), "Magyar", "label");
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f, 0f, 128f, 128f), string.Empty, "russian"))
            {
                StartCoroutine_Auto(SelectLanguage("russian"));
            }
            UnityEngine.GUI.Label(new UnityEngine.Rect(0f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f + 128f + 25.6f, 128f, 128f, 30f), "русский", "label");
            UnityEngine.GUI.EndGroup();
        }
    }

    public virtual void OnEnable()
    {
        profile.LoadOptions();
        go_musicCenter.SetActive(true);
    }

    public virtual IEnumerator SelectLanguage(string as_language)
    {
        float f_length = default(float);
        // The clip length returned here becomes the wait, so the click sound finishes before this
        // object is hidden.
        f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        yield return new UnityEngine.WaitForSeconds(f_length);
        profile.language = as_language;
        go_menu.SetActive(true);
        prof.SetActive(true);
        // No yield follows, so the Init message below is sent in the same step as the
        // deactivation.
        gameObject.SetActive(false);
        go_dictionary.SendMessage("Init", as_language);
    }

    public virtual void Main()
    {
    }
}
