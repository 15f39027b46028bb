/*
 * Applies the fog color and density when enabled, either at once or faded in from the current
 * render settings. f_lerp is reset to 0 on each enable, so every enable starts a new fade.
 */
using System;
using UnityEngine;


[Serializable]
public class fog : MonoBehaviour
{
    public float f_density; // max fog density
    public Color c_color;
    public bool b_fade;
    public float f_fadeTime;
	
	// private
    private float f_startDensity;
    private Color c_startColor;
    private float f_lerp;
	
    void OnEnable()
    {
        if(!b_fade)
        {
            RenderSettings.fogColor = c_color;
            RenderSettings.fogDensity = f_density;
        }
        else
        {
            c_startColor = RenderSettings.fogColor;
            f_startDensity = RenderSettings.fogDensity;
        }
        f_lerp = 0;

        RenderSettings.fog = true;
    }
	
    void Update()
    {
        if(b_fade && f_lerp < 1)
        {
            // The lerp grows by 1/f_fadeTime per second, so with f_fadeTime 2 it reaches 1 after
            // about 2 seconds; Lerp clamps any overshoot past 1.
            f_lerp += Time.deltaTime * (1/f_fadeTime);
            RenderSettings.fogColor = Color.Lerp(c_startColor, c_color, f_lerp);
            RenderSettings.fogDensity = Mathf.Lerp(f_startDensity, f_density, f_lerp);
        }
    }

    void Main ()
    {    
    }
}
