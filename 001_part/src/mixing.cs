/*
 * Runs a timed arrow mini-game and grades it. StartArrows, a coroutine taking a one-based level,
 * spawns a series of arrow objects. Hits come back through Result, which tallies them, plays a
 * sound and pops up a message via ShowMessage. After the last arrow the coroutine shows the result
 * panel and then sets b_countResult, so Update drains the counters one every 0.2 seconds, adding
 * good and perfect hits into f_result, and finally picks a grade seal. The OK button in OnGUI
 * closes the panel and sends ArrowsEnd with the success flag to go_manufacturer.
 */
using System;
using UnityScript.Lang;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class mixing : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject go_leftArrow;

    public UnityEngine.GameObject go_rightArrow;

    public UnityEngine.GameObject go_upArrow;

    public UnityEngine.GameObject go_downArrow;

    public UnityEngine.GameObject go_arrowStartLocator;

    public UnityEngine.GameObject go_arrowFireStartLocator;

    public UnityEngine.GameObject go_arrowFireEndLocator;

    /// <summary>
    /// Indexed by level - 1, this gives the number of arrows in that level; f_arrowSpeed gives that
    /// level's speed the same way.
    /// </summary>
    public int[] i_arrowNumber;

    public float[] f_arrowSpeed;

    public UnityEngine.GameObject go_manufacturer;

    public UnityEngine.GameObject pf_buttonResult;

    public float f_arrowScale;

    public UnityEngine.Texture t_early;

    public UnityEngine.Texture t_good;

    public UnityEngine.Texture t_perfect;

    public UnityEngine.Texture t_late;

    public UnityEngine.Texture t_boo;

    public UnityEngine.Texture t_windowIcon;

    public UnityEngine.Texture t_horizontalBar;

    public UnityEngine.Texture t_getRady;

    public UnityEngine.GUISkin skin;

    /// <summary>
    /// Arrow speed for the current run; arrows spawn 2 / f_speed seconds apart.
    /// </summary>
    private float f_speed;

    /// <summary>
    /// Hit counters filled by Result. Update counts all of them except i_wrong back down to zero
    /// while grading.
    /// </summary>
    private int i_early;

    private int i_good;

    private int i_perfect;

    private int i_late;

    private int i_wrong;

    private int i_boo;

    private bool b_showResult;

    private string s_windowLabel;

    private UnityEngine.Texture t_character;

    private UnityEngine.Texture t_seal;

    private string s_getready;

    private string s_boo;

    private string s_early;

    private string s_late;

    private string s_good;

    private string s_perfect;

    /// <summary>
    /// Score as a fraction: each good adds 0.8 / N and each perfect adds 1 / N for N arrows in the
    /// level, so a run of all perfects gives 1.
    /// </summary>
    private float f_result;

    private int i_combinationLevel;

    /// <summary>
    /// Seconds since the last counter tick. Update always adds frame time but resets it only while
    /// b_counterWait is set.
    /// </summary>
    private float f_interval;

    private bool b_countResult;

    private bool b_counterWait;

    /// <summary>
    /// Set by Update when the grade reaches level 3 or more, then sent with ArrowsEnd.
    /// </summary>
    private bool b_successMixing;

    public UnityEngine.AudioClip ac_good;

    public UnityEngine.AudioClip ac_bad;

    private int i_width;

    private int i_height;

    public mixing ()
    {
        // Counter ticks are spaced 0.2 seconds apart only while this is true. StartArrows sets it
        // and the OK button clears it.
        b_counterWait = true;
    }

    public virtual void Start ()
    {
        i_width = UnityEngine.Screen.width;
        i_height = UnityEngine.Screen.height;
        {
            if (@global.b_screenScaleMod)
            {
                i_width = @global.i_modWidth;
                i_height = @global.i_modHeight;
            }
        }
        s_windowLabel = dictionary.GetWord("M_MixingResult", profile.language, 2);
        s_getready = dictionary.GetWord("M_GetReady", profile.language, 2);
        s_boo = dictionary.GetWord("M_Boo", profile.language, 2);
        s_early = dictionary.GetWord("M_Early", profile.language, 2);
        s_late = dictionary.GetWord("M_Late", profile.language, 2);
        s_good = dictionary.GetWord("M_Good", profile.language, 2);
        s_perfect = dictionary.GetWord("M_Perfect", profile.language, 2);
        // The portrait is loaded and drawn only in high-resolution mode, and it is chosen by the
        // profile's character.
        if (profile.b_hiRes)
        {
            if (profile.s_character == "Girl")
            {
                t_character = (UnityEngine.Texture)UnityEngine.Resources.Load("GUI/Kamilla-window");
            }
            else
            {
                t_character = (UnityEngine.Texture)UnityEngine.Resources.Load("GUI/Milan-window");
            }
        }
    }

    public virtual void Update ()
    {
        f_interval += UnityEngine.Time.deltaTime;
        if (!b_countResult)
        {
            return;
        }
        // One tick per 0.2 seconds gives the visible count-down in the result panel.
        if (f_interval < 0.2f)
        {
            return;
        }
        if (b_counterWait)
        {
            f_interval = 0;
        }
        // Counters drain in a fixed order with the bad results first, so the percentage only
        // climbs at the end while good and perfect hits are counted.
        if (i_boo > 0)
        {
            i_boo--;
        }
        else if (i_early > 0)
        {
            i_early--;
        }
        else if (i_late > 0)
        {
            i_late--;
        }
        else if (i_good > 0)
        {
            i_good--;
            // With 10 arrows, each good adds 0.08 and each perfect adds 0.1, so 5 good and 5
            // perfect give f_result 0.9.
            f_result += 0.8f / i_arrowNumber[i_combinationLevel - 1];
        }
        else if (i_perfect > 0)
        {
            i_perfect--;
            f_result += 1f / i_arrowNumber[i_combinationLevel - 1];
        }
        else
        {
            // Every counter is empty, so grading happens here: the score is halved and whole steps
            // of 0.0833 are counted. With f_result 0.9, 0.45 holds five steps (0.4165) with 0.0335
            // left, giving level 5 and seal A. With f_result 0.45, 0.225 holds two steps, giving
            // level 2 and seal D with no success.
            int i_level = 0;
            float f_resultCount = f_result / 2;
            while (f_resultCount >= 0.0833f)
            {
                f_resultCount -= 0.0833f;
                i_level++;
            }
            switch (i_level)
            {
                case 0:
                    {
                        t_seal = (UnityEngine.Texture)UnityEngine.Resources.Load("GUI/F");
                        break;
                    }
                case 1:
                    {
                        t_seal = (UnityEngine.Texture)UnityEngine.Resources.Load("GUI/E");
                        break;
                    }
                case 2:
                    {
                        t_seal = (UnityEngine.Texture)UnityEngine.Resources.Load("GUI/D");
                        break;
                    }
                case 3:
                    {
                        // Levels 3 and above count as a successful mix; levels 5 and 6 share the
                        // same seal.
                        b_successMixing = true;
                        t_seal = (UnityEngine.Texture)UnityEngine.Resources.Load("GUI/C");
                        break;
                    }
                case 4:
                    {
                        b_successMixing = true;
                        t_seal = (UnityEngine.Texture)UnityEngine.Resources.Load("GUI/B");
                        break;
                    }
                case 5:
                    {
                        b_successMixing = true;
                        t_seal = (UnityEngine.Texture)UnityEngine.Resources.Load("GUI/A");
                        break;
                    }
                case 6:
                    {
                        b_successMixing = true;
                        t_seal = (UnityEngine.Texture)UnityEngine.Resources.Load("GUI/A");
                        break;
                    }
            }
            // Stops grading; StartArrows sets it again on the next run.
            b_countResult = false;
        }
    }

    public virtual void OnGUI ()
    {
        UnityEngine.GUI.skin = skin;
        // A depth of -1 draws this GUI in front of GUI scripts with a higher depth.
        UnityEngine.GUI.depth = -1;
        if (!b_showResult)
        {
            return;
        }
        if (@global.b_screenScaleMod)
        {
            UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(@global.f_screenScale, @global.f_screenScale), new UnityEngine.Vector2(0, 0));
        }
        // The 640 by 610 panel is centred on the layout size.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(i_width / 2 - 320, i_height / 2 - 320, 640, 610));
        UnityEngine.GUI.Box(new UnityEngine.Rect(0, 180, 640, 430), string.Empty, "boxGreenNoAlpha");
        UnityEngine.GUI.Label(new UnityEngine.Rect(255, 155, 340, 70), s_windowLabel, "labelUpgrade40YellowCenterFrame");
        UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(360, 215, 256, 256), t_windowIcon);
        if (t_seal != null)
        {
            UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(450, 365, 128, 128), t_seal);
        }
        if (profile.b_hiRes)
        {
            UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(0, 0, 256, 256), t_character);
        }
        // Names and counts are two labels with one line per result in the same order, so each
        // count lines up with its name.
        UnityEngine.GUI.Label(new UnityEngine.Rect(77, 246, 400, 250), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_boo, "\n"), s_early), "\n"), s_late), "\n"), s_good), "\n"), s_perfect).ToString(), "labelUpgrade40Yellow");
        UnityEngine.GUI.Label(new UnityEngine.Rect(235, 246, 100, 250), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, i_boo), "\n"), i_early), "\n"), i_late), "\n"), i_good), "\n"), i_perfect).ToString(), "labelUpgrade40RedRight");
        UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(45, 505, 550, 2), t_horizontalBar);
        // The percentage is f_result times 100 cut to a whole number, so 0.9 shows "90 %".
        UnityEngine.GUI.Label(new UnityEngine.Rect(95, 471, 200, 150), RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, UnityScript.Lang.UnityBuiltins.parseInt((f_result * 100))), " %").ToString(), "labelUpgrade60YellowCenter");
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(515, 520, 64, 64), string.Empty, "buttonOK"))
        {
            // Restores the global panel and autosave flags that StartArrows changed.
            @global.b_panelOpen = false;
            @global.b_autoSaveEnabled = true;
            profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
            b_showResult = false;
            b_counterWait = false;
            // The receiver is optional, so nothing fails if go_manufacturer has no ArrowsEnd
            // handler.
            go_manufacturer.SendMessage("ArrowsEnd", b_successMixing, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        UnityEngine.GUI.EndGroup();
    }

    public virtual IEnumerator StartArrows (int ai_combinationLevel)
    {
        int i_arrowType = 0;
        int i_lastArrowType = 0;
        UnityEngine.GameObject go_arrow = null;
        UnityEngine.GameObject go_arrowType = null;
        int i_loop;
        UnityEngine.GameObject go_result = null;
        // Marks a panel as open and blocks autosave until the OK button is pressed.
        @global.b_panelOpen = true;
        @global.b_autoSaveEnabled = false;
        f_result = 0;
        b_counterWait = true;
        b_successMixing = false;
        i_combinationLevel = ai_combinationLevel;
        f_speed = f_arrowSpeed[ai_combinationLevel - 1];
        i_loop = 1;
        // Shows a "get ready" popup during the two-second wait before the first arrow.
        go_result = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pf_buttonResult, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
        go_result.SendMessage("SetRect", new UnityEngine.Rect((i_width - 512) / 2, (i_height - 256) / 2, 512, 256));
        go_result.SendMessage("SetText", s_getready);
        yield return new UnityEngine.WaitForSeconds(2);
        i_loop = 1;
        while (i_loop <= i_arrowNumber[ai_combinationLevel - 1])
        {
            // Both types start at 0, so the first arrow draws at least once. After that the loop
            // redraws until the value differs from the last one, so within a run no two
            // consecutive arrows share a direction. Range(1, 5) on ints yields 1 to 4.
            while (i_arrowType == i_lastArrowType)
            {
                i_arrowType = UnityEngine.Random.Range(1, 5);
            }
            i_lastArrowType = i_arrowType;
            switch (i_arrowType)
            {
                case 1:
                    {
                        go_arrowType = go_leftArrow;
                        break;
                    }
                case 2:
                    {
                        go_arrowType = go_rightArrow;
                        break;
                    }
                case 3:
                    {
                        go_arrowType = go_upArrow;
                        break;
                    }
                case 4:
                    {
                        go_arrowType = go_downArrow;
                        break;
                    }
            }
            // Each arrow is parented to this object and placed at the start locator. It receives
            // the fire-window locators and the speed by message.
            go_arrow = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(go_arrowType));
            go_arrow.transform.parent = transform;
            go_arrow.transform.position = go_arrowStartLocator.transform.position;
            go_arrow.transform.rotation = go_arrowStartLocator.transform.rotation;
            go_arrow.transform.localScale = new UnityEngine.Vector3(f_arrowScale, f_arrowScale, f_arrowScale);
            go_arrow.SendMessage("SetStartActivator", go_arrowFireStartLocator);
            go_arrow.SendMessage("SetEndActivator", go_arrowFireEndLocator);
            go_arrow.SendMessage("StartArrow", f_speed);
            // At speed 2 the next arrow comes 1 second later.
            yield return new UnityEngine.WaitForSeconds(1 / f_speed * 2);
            i_loop++;
        }
        // Waits before showing the panel, then waits two more seconds before the counting in
        // Update starts.
        yield return new UnityEngine.WaitForSeconds(2);
        b_showResult = true;
        yield return new UnityEngine.WaitForSeconds(2);
        b_countResult = true;
    }

    public virtual void Result (string as_result)
    {
        // A string that matches no case still shows a popup and sets the volume but changes no
        // counter.
        ShowMessage(as_result);
        audio.volume = profile.f_soundVolume;
        switch (as_result)
        {
            case "Early":
                {
                    i_early++;
                    audio.clip = ac_bad;
                    audio.Play();
                    return;
                }
            case "Good":
                {
                    i_good++;
                    audio.clip = ac_good;
                    audio.Play();
                    return;
                }
            case "Perfect":
                {
                    i_perfect++;
                    audio.clip = ac_good;
                    audio.Play();
                    return;
                }
            case "Late":
                {
                    i_late++;
                    audio.clip = ac_bad;
                    audio.Play();
                    return;
                }
            case "Wrong":
                {
                    i_wrong++;
                    audio.clip = ac_bad;
                    audio.Play();
                    return;
                }
            case "Miss":
                {
                    i_boo++;
                    audio.clip = ac_bad;
                    audio.Play();
                    return;
                }
        }
    }

    public virtual void ShowMessage (string as_text)
    {
        UnityEngine.GameObject go_result;
        UnityEngine.Texture t_result = null;
        string s_result = null;
        // Wrong and Miss share the boo texture and text.
        switch (as_text)
        {
            case "Early":
                {
                    t_result = t_early;
                    s_result = s_early;
                    break;
                }
            case "Good":
                {
                    t_result = t_good;
                    s_result = s_good;
                    break;
                }
            case "Perfect":
                {
                    t_result = t_perfect;
                    s_result = s_perfect;
                    break;
                }
            case "Late":
                {
                    t_result = t_late;
                    s_result = s_late;
                    break;
                }
            case "Wrong":
                {
                    t_result = t_boo;
                    s_result = s_boo;
                    break;
                }
            case "Miss":
                {
                    t_result = t_boo;
                    s_result = s_boo;
                    break;
                }
        }
        // Each result spawns its own popup from the prefab at a fixed rect.
        go_result = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pf_buttonResult, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
        go_result.SendMessage("SetRect", new UnityEngine.Rect(100, 100, 512, 256));
        go_result.SendMessage("SetText", s_result);
    }
}
