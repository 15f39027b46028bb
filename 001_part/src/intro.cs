/*
 * Shows one picture at full screen height, centered horizontally, plays the attached audio if
 * there is one, and one second later activates go_next. Start sizes the picture from the screen,
 * or from the global override size when screen scaling is on, then starts Show when b_autoStart is
 * set. Show only sets the fade state, and OnGUI steps the alpha from that state every frame.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class intro : MonoBehaviour
{
    public GameObject go_next;
    public Texture t_picture;
    public bool b_autoStart;
    private float f_alpha;
    private int i_fadedirection;
    private int i_width;
    private int i_height;
    private int i_picWidth;
    private int i_picXoffset;

    public intro ()
    {
        b_autoStart = true;
    }

    public virtual void Start ()
    {
        i_width = Screen.width;
        i_height = Screen.height;
        QualitySettings.SetQualityLevel(6);
        Debug.Log(RuntimeServices.op_Addition("--- Quality: ", QualitySettings.names[6]));
        if (@global.b_screenScaleMod)
        {
            i_width = @global.i_modWidth;
            i_height = @global.i_modHeight;
        }
        // The picture's width is scaled by the same factor that fits its height to the screen
        // height. For example, a 512x256 texture on a 768-pixel-high screen gives 768/256*512 =
        // 1536.
        i_picWidth = (int)(Convert.ToSingle(i_height) / Convert.ToSingle(t_picture.height) * t_picture.width);
        // This is half the leftover width. It is negative when the picture is wider than the
        // screen, so both sides are cropped equally.
        i_picXoffset = (i_width - i_picWidth) / 2;
        if (b_autoStart)
            StartCoroutine_Auto(Show());
    }

    public virtual void OnGUI ()
    {
        guiGlobal.SetAlpha(f_alpha);
        // A positive direction fades toward alpha 1 and a negative one toward 0. At 0 the alpha is
        // left unchanged.
        if (i_fadedirection > 0)
            f_alpha = guiGlobal.Fade(i_fadedirection, 1, f_alpha, 1f);
        if (i_fadedirection < 0)
            f_alpha = guiGlobal.Fade(i_fadedirection, 0, f_alpha, 1f);
        if (@global.b_screenScaleMod)
            GUIUtility.ScaleAroundPivot(new Vector2(@global.f_screenScale, @global.f_screenScale), new Vector2(0, 0));
        GUI.DrawTexture(new Rect(i_picXoffset, 0, i_picWidth, i_height), t_picture);
    }

    public virtual IEnumerator Show ()
    {
        if ((bool)audio)
            audio.Play();
        f_alpha = 1f;
        i_fadedirection = 0;
        i_fadedirection = -1;
        yield return new WaitForSeconds(1);
        go_next.SetActive(true);
    }

    public virtual void Main () {}
}
