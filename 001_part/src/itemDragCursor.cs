/*
 * Moves a GUITexture cursor with the mouse while the hardware cursor is hidden. The texture fades
 * from normalAlpha down to fadeTo while the mouse stays still. Start corrects the texture's
 * horizontal scale for the screen's aspect ratio. Update detects movement and calls MoveMouse,
 * which restores normalAlpha and restarts the fade.
 */
using System;
using UnityEngine;

[Serializable]
public class itemDragCursor : MonoBehaviour
{
    public float nativeRatio;
    private Vector3 lastPosition;
    public float normalAlpha;
    public float fadeTo;
    public float fadeRate;
    private bool cursorIsFading;
    private float fadeValue;

    public itemDragCursor ()
    {
        nativeRatio = (float)4 / 3f;
        normalAlpha = 0.5f;
        fadeTo = 0.2f;
        fadeRate = 0.22f;
        cursorIsFading = true;
    }

    public virtual void Start ()
    {
        float f_screenScale;
        Vector3 v_scale;
        f_screenScale = 0f + (float)Screen.width / Screen.height;
        // Multiplies the x scale by the 4:3 ratio over the screen ratio. On 1920x1080 (1.778), an
        // x scale of 1 becomes 1.333/1.778 = 0.75.
        f_screenScale = transform.localScale.x * (nativeRatio / f_screenScale);
        v_scale = transform.localScale;
        v_scale.x = f_screenScale;
        transform.localScale = v_scale;
        fadeValue = normalAlpha;
        lastPosition = Input.mousePosition;
    }

    public virtual void Update ()
    {
        Vector3 v_position;
        if (!Screen.showCursor)
        {
            v_position = Input.mousePosition;
            if (v_position != lastPosition)
            {
                lastPosition = v_position;
                // GUITexture positions are in viewport units, so pixel coordinates are divided by
                // the screen size.
                MoveMouse(v_position.x / Screen.width, v_position.y / Screen.height);
            }
            if (cursorIsFading)
            {
                Color c_color = guiTexture.color;
                c_color.a = fadeValue;
                guiTexture.color = c_color;
                // At the default rate of 0.22 per second, the alpha falls from 0.5 to 0.2 in about
                // 1.4 seconds and then stops.
                fadeValue -= fadeRate * Time.deltaTime;
                if (fadeValue < fadeTo)
                {
                    fadeValue = fadeTo;
                    cursorIsFading = false;
                }
            }
        }
    }

    public virtual void MoveMouse (float mousePosX, float mousePosY)
    {
        Color c_color = guiTexture.color;
        c_color.a = normalAlpha;
        guiTexture.color = c_color;
        fadeValue = normalAlpha;
        cursorIsFading = true;
        transform.position = new Vector3(mousePosX, transform.position.y, transform.position.z);
        transform.position = new Vector3(transform.position.x, mousePosY, transform.position.z);
    }

    public virtual void Main () {}
}
