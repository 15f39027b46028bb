/*
 * Full-screen options window for quality level and brightness. OnEnable saves the current settings
 * so that Cancel can restore them. Brightness changes are previewed live, because the slider
 * writes profile.f_brightness directly and OnGUI copies it into the ambient light. OK applies the
 * quality level. Both buttons play a click sound, wait for it to end and then send QuitMenu to
 * this object.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class optionsMenu1 : MonoBehaviour
{
    public GUISkin skin;
    public Texture t_headerLowRes;
    public Texture t_headerHiRes;
    public Texture t_headerIconHiRes;
    public GameObject go_grass;

    private bool b_menuEnabled;
    private float f_brightnessSave;
    private Color c_ambientLightSave;
    private int i_qualitySave;
    private int i_quality;

    private int i_width;
    private int i_height;
    
    public void OnEnable()
    {
        this.i_width = Screen.width;
        this.i_height = Screen.height;
        
        if(@global.b_screenScaleMod)
        {
            this.i_width = @global.i_modWidth;
            this.i_height = @global.i_modHeight;
        }

        // Saved values for ButtonCancel to restore. i_quality is the working copy edited by the
        // slider.
        i_qualitySave = QualitySettings.GetQualityLevel();
        i_quality = QualitySettings.GetQualityLevel();
        f_brightnessSave = profile.f_brightness;
        c_ambientLightSave = RenderSettings.ambientLight;
    }


    public void OnGUI()
    {
        if(@global.b_screenScaleMod)
		    GUIUtility.ScaleAroundPivot(new Vector2(@global.f_screenScale, @global.f_screenScale), new Vector2(0, 0));

        GUI.skin = skin;
        GUI.Window(10, new Rect(0, 0, this.i_width, this.i_height), WindowFunction, string.Empty);                
        GUI.BringWindowToFront(10);

        // GUI.changed is set when any control was used this frame, so the ambient light follows
        // the brightness slider as a grey of that value.
        if(GUI.changed)
            RenderSettings.ambientLight = new Color(profile.f_brightness, profile.f_brightness, profile.f_brightness, profile.f_brightness);
    }
          

    public void WindowFunction(int windowID)
    {
        // The window draws content only in hi-res mode.
        if(profile.b_hiRes)
        {
            // A 550x800 group centred on the screen. For example, on 1920x1080 it starts at (685,
            // 140).
            GUI.BeginGroup(new Rect(this.i_width / 2 - 275, this.i_height / 2 - 400, 550, 800));
            GUI.Box(new Rect(0, 200, 550, 570), string.Empty, "boxGreen");
            Graphics.DrawTexture(new Rect(19, 16, 512, 256), t_headerHiRes);
            Graphics.DrawTexture(new Rect(151, -20, 248, 230), t_headerIconHiRes);
            GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_OptionsVisuals", profile.language, 2));

            GUI.Label(new Rect(60, 280, 500, 65), dictionary.GetWord("M_OptionsQuality", profile.language, 2), "labelLeft");
            // The float slider value is truncated to a level from 0 to 5.
            i_quality = (int)GUI.HorizontalSlider(new Rect(40, 330, 470, 128), i_quality, 0, 5, "hSlider", "thumbQuality");
            GUI.Label(new Rect(60, 460, 500, 65), dictionary.GetWord("M_OptionsBrightness", profile.language, 2), "labelLeft");
            profile.f_brightness = GUI.HorizontalSlider(new Rect(40, 510, 470, 128), profile.f_brightness, 0.0f, 1.0f, "hSlider", "thumbBrightness"); 

            if(GUI.Button(new Rect(354, 665, 64, 64), string.Empty, "buttonOK"))
                StartCoroutine_Auto(ButtonOK());

            if(GUI.Button(new Rect(132, 665, 64, 64), string.Empty, "buttonCancel"))
                StartCoroutine_Auto(ButtonCancel());

            GUI.EndGroup();
                
            // Drawn last over the whole window, so a click that the controls above do not take
            // acts as Cancel.
            if(GUI.Button(new Rect(0, 0, this.i_width, this.i_height), string.Empty, "buttonEmpty"))
                StartCoroutine_Auto(ButtonCancel());
        }
    }


    public IEnumerator ButtonOK()
    {
        float f_length = 0.0f;

        QualitySettings.SetQualityLevel(i_quality);

        if(go_grass)
            go_grass.SendMessage("SetRun", !(QualitySettings.GetQualityLevel() == UnityScript.Lang.UnityBuiltins.parseInt(0)), SendMessageOptions.DontRequireReceiver);

        f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_length);

        gameObject.SendMessage("QuitMenu");
    }


    public IEnumerator ButtonCancel()
    {
        float f_length = 0.0f;
        f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_length);

        // Restores after the click sound, so the previewed brightness stays visible until the menu
        // closes.
        QualitySettings.SetQualityLevel(i_qualitySave);
        profile.f_brightness = f_brightnessSave;
        RenderSettings.ambientLight = c_ambientLightSave;

        gameObject.SendMessage("QuitMenu");
    }
}
