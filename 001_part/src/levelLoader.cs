/*
 * Survives scene loads and runs a fade-to-black loading sequence. LoadLevelName picks a random
 * tip, suspends tutorial mode and starts the fade-in. Update raises the overlay alpha; once it
 * reaches 1, Update loads the scene, records the building name and may schedule the tutorial.
 * OnLevelWasLoaded then waits, fades the overlay out and restores the saved tutorial flag.
 * ShowTutorial and TutorialClose pass tutorial pages and follow-up messages to other scene
 * objects, while OnGUI draws the overlay, the loading screen and a demo label.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class levelLoader : MonoBehaviour
{
    private bool b_fade;

    private float f_fade;

    private float f_fadeRate;

    private string s_levelName;

    private bool b_guiTexture;

    private float f_alpha;

    private bool b_loading;

    private GameObject go_tutorial;

    private bool b_farmTutorial;

    private bool b_tutorialSave;

    public Texture t_texture;

    public Texture t_loading;

    public GUIStyle gs_demoWatermark;

    public GUIStyle gs_loadingTip;

    private string s_loadingTip;

    private GameObject prof;

    private profile properties;

    private int i_width;

    private int i_height;

    public levelLoader()
    {
        // b_farmTutorial stays true until the Farm tutorial has been scheduled, so Farm gets it at
        // most once while this component lives.
        b_farmTutorial = true;
        s_loadingTip = string.Empty;
    }

    public virtual void Start()
    {
        // Staying alive lets Update finish the fade-in and load the scene, and lets this component
        // then receive OnLevelWasLoaded in the new scene.
        DontDestroyOnLoad(this);
        i_width = UnityEngine.Screen.width;
        i_height = UnityEngine.Screen.height;
        if (@global.b_screenScaleMod)
        {
            i_width = @global.i_modWidth;
            i_height = @global.i_modHeight;
        }
        prof = GameObject.Find("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
        f_fadeRate = 1f;
        s_levelName = string.Empty;
        go_tutorial = GameObject.Find("Tutorial");
    }

    public virtual void OnGUI()
    {
        if (b_guiTexture)
        {
            // The overlay uses the real screen size and is drawn before ScaleAroundPivot, so it
            // covers the whole screen. The GUI alpha is then reset to 1 so later controls are
            // opaque.
            UnityEngine.GUI.depth = -9;
            float a = f_alpha;
            Color o = UnityEngine.GUI.color;
            int i = 1;
            o.a = a;
            UnityEngine.GUI.color = o;
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height), t_texture);
            Color o_2 = UnityEngine.GUI.color;
            o_2.a = i;
            UnityEngine.GUI.color = o_2;
        }
        if (@global.b_screenScaleMod)
        {
            UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(@global.f_screenScale, @global.f_screenScale), new UnityEngine.Vector2(0f, 0f));
        }
        if (b_loading)
        {
            // The 960 by 640 loading image and the tip label are placed in layout units, after
            // scaling.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((i_width - 960) / 2, (i_height - 640) / 2, 960f, 640f), t_loading);
            UnityEngine.GUI.Label(new UnityEngine.Rect(i_width / 2 - 450, i_height - 102, 900f, 95f), s_loadingTip, gs_loadingTip);
        }
        UnityEngine.GUI.depth = -9;
        if (profile.b_demo)
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(20f, i_height - 120, 440f, 40f), "DEMO Version", gs_demoWatermark);
        }
    }

    public virtual void Update()
    {
        if (b_fade)
        {
            // f_fade is either +f_fadeRate or −f_fadeRate, so at rate 1 the alpha moves from 0 to
            // 1 in about one second.
            f_alpha += f_fade * UnityEngine.Time.deltaTime;
            // The fade-out ends once the alpha is at or below 0, and the overlay is hidden at that
            // point.
            if (!(f_alpha > 0) && f_fade < 0)
            {
                b_fade = false;
                b_guiTexture = false;
            }
            // The fade-in ends at an alpha of 1 or more, and the scene is loaded only then, while
            // the screen is covered.
            if (!(f_alpha < 1) && f_fade > 0)
            {
                b_fade = false;
                b_loading = true;
                mouseCursor.SetTooltip(false, string.Empty);
                UnityEngine.Application.LoadLevel(s_levelName);
                // The suffix is dropped here, so Farm_ios becomes Farm and building checks use the
                // bare name.
                profile.currentBuilding = s_levelName.Replace("_ios", string.Empty);
                s_levelName = string.Empty;
                profile.b_ready = true;
                // The tutorial is scheduled only if tutorial mode was on when loading began. Farm
                // gets it just once; other buildings get it on every load.
                if (b_tutorialSave)
                {
                    if (profile.currentBuilding == "Farm")
                    {
                        if (b_farmTutorial)
                        {
                            b_farmTutorial = false;
                            Invoke("ShowTutorial", 2f);
                        }
                    }
                    else
                    {
                        Invoke("ShowTutorial", 2f);
                    }
                }
                else if (profile.currentBuilding == "Stable")
                {
                    // Loading the Stable with tutorial mode off clears the new-game flag.
                    profile.b_newGame = false;
                }
            }
        }
    }

    public virtual IEnumerator OnLevelWasLoaded(int ai_level)
    {
        @global.b_panelOpen = false;
        // Training waits 2 seconds before the fade-out starts; other levels wait 1 second.
        if (profile.currentBuilding != "Training")
        {
            yield return new UnityEngine.WaitForSeconds(1f);
        }
        else
        {
            yield return new UnityEngine.WaitForSeconds(2f);
        }
        f_fade = -f_fadeRate;
        b_fade = true;
        b_loading = false;
        yield return new UnityEngine.WaitForSeconds(2f);
        // The saved flag is restored 2 seconds after the fade-out starts, which undoes the clear
        // done in LoadLevelName.
        profile.b_tutorial = b_tutorialSave;
        // Autosave, switched off in LoadLevelName, comes back on for every level except TitleMenu
        // and names containing Training.
        if (Application.loadedLevelName != "TitleMenu" && !Application.loadedLevelName.Contains("Training"))
        {
            @global.b_autoSaveEnabled = true;
        }
        if (QualitySettings.GetQualityLevel() == 7)
        {
            // At this quality level, objects tagged NotOnLowEnd are destroyed 2 seconds later.
            Invoke("RemoveTagged", 2f);
        }
    }

    public virtual void RemoveTagged()
    {
        GameObject[] array = GameObject.FindGameObjectsWithTag("NotOnLowEnd");
        for (int i = 0; i < array.Length; i++)
        {
            UnityEngine.Object.Destroy(array[i]);
        }
    }

    public virtual void LoadLevelName(string as_levelName)
    {
        int i_tip = default(int);
        // An integer Range excludes its maximum, so the tip keys run from LoadingTip_01 to
        // LoadingTip_11.
        i_tip = UnityEngine.Random.Range(1, 12);
        s_loadingTip = dictionary.GetWord(RuntimeServices.op_Addition("LoadingTip_", i_tip.ToString("00")), profile.language, 2);
        b_guiTexture = true;
        profile.b_ready = false;
        f_fade = f_fadeRate;
        b_fade = true;
        f_alpha = 0;
        s_levelName = as_levelName;
        // Callers pass bare names, and the _ios suffix is added unless the name starts with
        // TitleMenu or Multi; for example, Farm loads Farm_ios.
        if (!s_levelName.StartsWith("TitleMenu") && !s_levelName.StartsWith("Multi"))
        {
            s_levelName = RuntimeServices.op_Addition(s_levelName, "_ios");
        }
        // The tutorial flag is saved, then cleared for any level not starting with Training, so no
        // tutorial runs during the transition.
        b_tutorialSave = profile.b_tutorial;
        if (!as_levelName.StartsWith("Training"))
        {
            profile.b_tutorial = false;
        }
        mouseCursor.SetCursor("DefaultCursor_icon");
        @global.b_autoSaveEnabled = false;
    }

    public virtual void ShowTutorial()
    {
        string pages = default(string);
        // The pages are the building's M_ word, a * separator, then its InsideTutorial text, using
        // the _iOS variant for Training.
        pages = RuntimeServices.op_Addition(dictionary.GetWord(RuntimeServices.op_Addition("M_", profile.currentBuilding), profile.language, 2), "*");
        if (profile.currentBuilding != "Training")
        {
            pages = RuntimeServices.op_Addition(pages, dictionary.GetWord(RuntimeServices.op_Addition(RuntimeServices.op_Addition("M_", profile.currentBuilding), "InsideTutorial"), profile.language, 3));
        }
        else
        {
            pages = RuntimeServices.op_Addition(pages, dictionary.GetWord(RuntimeServices.op_Addition(RuntimeServices.op_Addition("M_", profile.currentBuilding), "InsideTutorial_iOS"), profile.language, 3));
        }
        go_tutorial.SendMessage("InitTutorialPages", pages);
        if (profile.currentBuilding == "Stable" || profile.currentBuilding == "Training")
        {
            go_tutorial.SendMessage("RegisterCaller", gameObject);
        }
    }

    public virtual void TutorialClose()
    {
        GameObject go_horseSelect = default(GameObject);
        GameObject go_training = default(GameObject);
        go_horseSelect = GameObject.Find("HorseSelect");
        go_training = GameObject.Find("Training");
        // After the tutorial closes, a new game in a scene with HorseSelect shows the counter once
        // and clears b_newGame. A Training object, if one is present, is told to start.
        if (go_horseSelect != null && profile.b_newGame)
        {
            profile.b_newGame = false;
            go_horseSelect.SendMessage("ShowCounter");
        }
        if (go_training != null)
        {
            go_training.SendMessage("StartTraining");
        }
    }

    public virtual void Main()
    {
    }
}
