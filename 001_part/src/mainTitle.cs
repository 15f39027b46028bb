/*
 * Plays a paged intro in which each page shows one picture from t_mainTitle with a localized story
 * text, while Update zooms and pans that picture over three seconds using the matching o_props
 * entry. GetNewPage advances the shared counter i_idx, resets the timer and schedules
 * ShowContinue, which turns on a blinking prompt and a full-screen click area in OnGUI. A click
 * calls GetNewPage again. After the last page, or on Escape at any time, the go_childMenu objects
 * are activated and this object is deactivated.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class mainTitle : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture t_background;

    public UnityEngine.Texture t_window;

    /// <summary>
    /// One picture per page; o_props needs an entry at each of these indexes, since the entry with
    /// the same index drives that page's zoom and pan.
    /// </summary>
    public UnityEngine.Texture[] t_mainTitle;

    public MovingIntroPic[] o_props;

    public UnityEngine.GUISkin skin;

    public UnityEngine.GameObject[] go_childMenu;

    private UnityEngine.Texture t_title;

    private string s_story;

    private string s_continue;

    /// <summary>
    /// One-based number of the next page. After GetNewPage it is one past the current page, so the
    /// current page sits at zero-based index i_idx - 2.
    /// </summary>
    private int i_idx;

    private string s_idx;

    private bool b_continue;

    private bool b_blink;

    private float f_timer;

    private float f_picWidth;

    private float f_picHeight;

    private float f_picOffsetX;

    private float f_picOffsetY;

    /// <summary>
    /// Screen size, replaced by the global modified size when screen scaling is on.
    /// </summary>
    private int i_width;

    private int i_height;

    public mainTitle ()
    {
        i_idx = 1;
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
        s_continue = dictionary.GetWord("M_Continue", profile.language, 2);
        GetNewPage();
    }

    public virtual void GetNewPage ()
    {
        b_continue = false;
        // Stops the previous page's blink; the prompt stays hidden until ShowContinue runs four
        // seconds later.
        CancelInvoke("BlinkContinue");
        if (i_idx <= t_mainTitle.Length)
        {
            t_title = t_mainTitle[i_idx - 1];
            // Pads the page number to two digits for the dictionary key: "0" + 1 gives "01", while
            // "0" + 12 gives "012" and Substring keeps "12", so the key reads "Story12".
            s_idx = RuntimeServices.op_Addition("0", i_idx).ToString();
            s_idx = s_idx.Substring((Extensions.get_length(s_idx) - 2), 2);
            s_story = dictionary.GetWord(RuntimeServices.op_Addition("Story", s_idx).ToString(), profile.language, 3);
            i_idx++;
            // The prompt comes after the three-second zoom in Update has finished, since f_timer
            // restarts here.
            Invoke("ShowContinue", 4f);
            f_timer = 0;
        }
        else if (i_idx > t_mainTitle.Length)
        {
            EndIntro();
        }
    }

    public virtual void ShowContinue ()
    {
        b_continue = true;
        b_blink = true;
        // Flips b_blink every second from one second on, so the prompt text shows for a second and
        // then hides for a second.
        InvokeRepeating("BlinkContinue", 1f, 1f);
    }

    public virtual void BlinkContinue ()
    {
        b_blink = !b_blink;
    }

    public virtual void EndIntro ()
    {
        mouseCursor.ShowCursor(true);
        foreach (UnityEngine.GameObject go_child in go_childMenu)
        {
            go_child.SetActive(true);
        }
        gameObject.SetActive(false);
    }

    public virtual void OnGUI ()
    {
        UnityEngine.GUI.skin = skin;
        if (@global.b_screenScaleMod)
        {
            UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(@global.f_screenScale, @global.f_screenScale), new UnityEngine.Vector2(0, 0));
        }
        UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(0, 0, i_width, i_height), t_background);
        if (t_title == null)
        {
            return;
        }
        // Screens at least 768 tall use the larger frame. The inner group clips the zoomed picture
        // to its viewport, and the window frame is drawn over it afterwards.
        if (i_height >= 768)
        {
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(i_width / 2 - 440, i_height / 2 - 350, 880, 740));
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(50, 140, 780, 522));
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(f_picOffsetX, f_picOffsetY, f_picWidth, f_picHeight), t_title);
            UnityEngine.GUI.EndGroup();
            UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(0, 0, 880, 700), t_window);
            UnityEngine.GUI.Label(new UnityEngine.Rect(70, 630, 740, 100), s_story, "labelSmall");
            UnityEngine.GUI.EndGroup();
        }
        else
        {
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(i_width / 2 - 355, i_height / 2 - 300, 710, 620));
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(40, 110, 630, 422));
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(f_picOffsetX, f_picOffsetY, f_picWidth, f_picHeight), t_title);
            UnityEngine.GUI.EndGroup();
            UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(0, 0, 710, 570), t_window);
            UnityEngine.GUI.Label(new UnityEngine.Rect(25, 500, 660, 100), s_story, "labelSmall");
            UnityEngine.GUI.EndGroup();
        }
        if (b_continue)
        {
            if (b_blink)
            {
                UnityEngine.GUI.Label(new UnityEngine.Rect(7, 7, 175, 67), s_continue, "labelSmall");
            }
            // An invisible button over the whole screen, active only once the prompt is on, makes
            // any click advance the page.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 0, i_width, i_height), string.Empty, "buttonNull"))
            {
                GetNewPage();
            }
        }
    }

    public virtual void Update ()
    {
        // Escape skips the intro the same way EndIntro does and also cancels a pending
        // ShowContinue.
        if (UnityEngine.Input.GetKeyDown("escape"))
        {
            CancelInvoke("ShowContinue");
            foreach (UnityEngine.GameObject go_child in go_childMenu)
            {
                go_child.SetActive(true);
            }
            gameObject.SetActive(false);
            mouseCursor.ShowCursor(true);
        }
        if (f_timer >= 3f)
        {
            return;
        }
        f_timer += UnityEngine.Time.deltaTime;
        if (i_height >= 768)
        {
            // Size grows linearly from minZoom to maxZoom times the viewport. The offset first
            // centres the picture, then adds a pan moving from the min to the max offset as a
            // fraction of the viewport. For example, zoom 1.2 in the 780 viewport gives width 936
            // and a centring offset of -(936 - 780) / 2 = -78.
            f_picWidth = UnityEngine.Mathf.Lerp(o_props[i_idx - 2].f_minZoom * 780, o_props[i_idx - 2].f_maxZoom * 780, f_timer / 3f);
            f_picHeight = UnityEngine.Mathf.Lerp(o_props[i_idx - 2].f_minZoom * 522, o_props[i_idx - 2].f_maxZoom * 522, f_timer / 3f);
            f_picOffsetX = -(f_picWidth - 780) / 2f;
            f_picOffsetY = -(f_picHeight - 522) / 2f;
            f_picOffsetX += UnityEngine.Mathf.Lerp(o_props[i_idx - 2].f_minOffsetX * 780, o_props[i_idx - 2].f_maxOffsetX * 780, f_timer / 3f);
            f_picOffsetY += UnityEngine.Mathf.Lerp(o_props[i_idx - 2].f_minOffsetY * 522, o_props[i_idx - 2].f_maxOffsetY * 522, f_timer / 3f);
        }
        else
        {
            f_picWidth = UnityEngine.Mathf.Lerp(o_props[i_idx - 2].f_minZoom * 630, o_props[i_idx - 2].f_maxZoom * 630, f_timer / 3f);
            f_picHeight = UnityEngine.Mathf.Lerp(o_props[i_idx - 2].f_minZoom * 422, o_props[i_idx - 2].f_maxZoom * 422, f_timer / 3f);
            f_picOffsetX = -(f_picWidth - 630) / 2f;
            f_picOffsetY = -(f_picHeight - 422) / 2f;
            f_picOffsetX += UnityEngine.Mathf.Lerp(o_props[i_idx - 2].f_minOffsetX * 630, o_props[i_idx - 2].f_maxOffsetX * 630, f_timer / 3f);
            f_picOffsetY += UnityEngine.Mathf.Lerp(o_props[i_idx - 2].f_minOffsetY * 422, o_props[i_idx - 2].f_maxOffsetY * 422, f_timer / 3f);
        }
    }
}
