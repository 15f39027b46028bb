/*
 * Draws a 100-by-100 image button in the top-right corner while in the "button" state. A click is
 * accepted only if @global.b_panelOpen is false. It then marks a panel as open, plays a sound,
 * turns on the sepia effect on the main camera and sends "Open" to this GameObject. The button
 * stays hidden in the "wait" state until Close returns to "button" and clears the shared panel
 * flag.
 */
using System;

[Serializable]
public class horseScreenshotButton : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin gs_skin;
    public UnityEngine.Texture t_facebook;
    private System.String s_state;
    private UnityEngine.GameObject go_mainCam;
    private SepiaToneEffect sc_sepia;
    private int i_width;
    private int i_height;

    public horseScreenshotButton()
    {
    }

    public virtual void Start()
    {
        // When screen scaling is on, layout uses the modded width and height, because OnGUI scales
        // the GUI matrix to match.
        this.i_width = UnityEngine.Screen.width;
        this.i_height = UnityEngine.Screen.height;
        if (@global.b_screenScaleMod)
        {
            this.i_width = @global.i_modWidth;
            this.i_height = @global.i_modHeight;
        }
        this.s_state = "button";
        this.go_mainCam = UnityEngine.GameObject.Find("Main Camera");
        if (this.go_mainCam != (UnityEngine.Object) null)
            this.sc_sepia = (SepiaToneEffect) (this.go_mainCam.GetComponent(typeof(SepiaToneEffect)));
    }

    public virtual void Close()
    {
        this.s_state = "button";
        @global.b_panelOpen = false;
    }

    public virtual void OnGUI()
    {
        if (this.s_state == "button")
        {
            // Scaling around the top-left corner maps positions in the modded resolution onto the
            // real screen.
            if (@global.b_screenScaleMod)
                UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(@global.f_screenScale, @global.f_screenScale), new UnityEngine.Vector2((float) 0, (float) 0));
            UnityEngine.GUI.skin = this.gs_skin;
            // The group sits 103 units from the right edge. Its top is 94 for heights up to 640
            // and 131 above that; for example, 960 by 640 gives (857, 94).
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((float) this.i_width - 103, (float) (this.i_height <= 640 ? 94 : 131), (float) 100, (float) 100));
            // The button is checked before the flag, so while another panel is open a click is
            // still consumed but ignored.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect((float) 0, (float) 0, (float) 100, (float) 100), System.String.Empty, "buttonNull") && !@global.b_panelOpen)
            {
                @global.b_panelOpen = true;
                this.s_state = "wait";
                ((UnityEngine.Component) this).audio.Play();
                if (this.go_mainCam != (UnityEngine.Object) null)
                {
                    ((UnityEngine.Behaviour) this.sc_sepia).enabled = true;
                    this.go_mainCam.SendMessage("SetSepia", true);
                }
                ((UnityEngine.Component) this).SendMessage("Open");
            }
            // Drawn after the transparent "buttonNull" button on the same rect, so the icon shows
            // on top of it.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float) 0, (float) 0, (float) 100, (float) 100), this.t_facebook);
            UnityEngine.GUI.EndGroup();
        }
    }

    public virtual void Main()
    {
    }
}
