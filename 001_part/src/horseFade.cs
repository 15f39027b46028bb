/*
 * Draws the t_fade texture over the whole screen with an alpha that changes each GUI pass through
 * guiGlobal.Fade. FadeIn starts drawing and the rising direction. FadeOut switches to the falling
 * direction, and FadeOver stops drawing and clears both directions.
 */
using System;

[Serializable]
public class horseFade : UnityEngine.MonoBehaviour
{
    private bool b_fade;
    private bool b_fadeIn;
    private bool b_fadeOut;
    private float f_alpha;
    public UnityEngine.Texture t_fade;

    public horseFade()
    {
    }

    public virtual void OnGUI()
    {
        if (this.b_fade)
        {
            // Lower GUI.depth values draw on top, so -9 puts the overlay above GUI scripts with
            // higher depths.
            UnityEngine.GUI.depth = -9;
            if (this.b_fadeIn)
                this.f_alpha = guiGlobal.Fade(1, 1, this.f_alpha, 1);
            if (this.b_fadeOut)
                this.f_alpha = guiGlobal.Fade(-1, 0, this.f_alpha, 1);
            // Color is a struct, so the alpha is set on a copy and the copy is assigned back to
            // GUI.color.
            UnityEngine.Color c = UnityEngine.GUI.color;
            UnityEngine.Color color = c;
            float f = this.f_alpha;
            c.a = f;
            color.a = f;
            UnityEngine.GUI.color = color;
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float) 0, (float) 0, (float) UnityEngine.Screen.width, (float) UnityEngine.Screen.height), this.t_fade);
            // Resets GUI alpha to 1 so the GUI drawn after this overlay is not faded too.
            int i = 1;
            UnityEngine.Color c2 = UnityEngine.GUI.color;
            UnityEngine.Color color2 = c2;
            int i2 = i;
            c2.a = (float) i2;
            color2.a = (float) i2;
            UnityEngine.GUI.color = color2;
        }
    }

    public virtual void FadeIn()
    {
        this.b_fade = true;
        this.b_fadeIn = true;
    }

    public virtual void FadeOut()
    {
        // b_fade is not set here, so FadeOut draws nothing unless FadeIn ran earlier.
        this.b_fadeIn = false;
        this.b_fadeOut = true;
    }

    public virtual void FadeOver()
    {
        this.b_fade = false;
        this.b_fadeIn = false;
        this.b_fadeOut = false;
    }

    public virtual void Main()
    {
    }
}
