/*
 * Draws a software mouse cursor and an optional tooltip through IMGUI, with all cursor state held
 * in static fields so that any script can change it through SetCursor, SetTooltip and ShowCursor.
 * Update converts the hardware mouse position into GUI coordinates (flipped y, hotspot offset and
 * screen scaling), and OnGUI draws from the cached x and y. SetCursor picks the icon and its
 * hotspot offsets. The new offsets reach x and y only on the next mouse move, because Update
 * recomputes them only when the position changes.
 */
using UnityEngine;


[System.Serializable]
public class mouseCursor : MonoBehaviour
{
	[System.NonSerialized]
	public static string s_cursorType;
	[System.NonSerialized]
	public static bool b_gui = true;
	[System.NonSerialized]
	public static bool b_loaded = false;
	[System.NonSerialized]
	public static Texture t_currentIcon;

	[System.NonSerialized]
	public static bool b_tooltip;
	[System.NonSerialized]
	public static string s_tooltip;

	public GUISkin skin;
	public int iX;
	public int iY;

	private Vector3 lastPosition;
	private float x;
	private float y;

	[System.NonSerialized]
	public static int i_xMod = 10;
	[System.NonSerialized]
	public static int i_yMod = 4;
	private int i_width;
	private int i_height;

	public void Start()
	{
		DontDestroyOnLoad(this);

		this.i_width = Screen.width;
		this.i_height = Screen.height;

		if(@global.b_screenScaleMod)
		{
			this.i_width = @global.i_modWidth;
			this.i_height = @global.i_modHeight;
		}

		lastPosition = Input.mousePosition;
		// Input.mousePosition starts at the bottom left while GUI coordinates start at the top
		// left, so y is flipped against the height and the hotspot offsets are subtracted.
		x = lastPosition.x - i_xMod;
		this.y = (float)i_height - lastPosition.y - i_yMod;

		s_tooltip = string.Empty;
		SetCursor("DefaultCursor_icon");
	}

    public void OnGUI()
    {
        int i_tooltipWidth;
        Vector2 v_position;

        if(b_gui && profile.b_gui)
        {
            if(@global.b_screenScaleMod)
                GUIUtility.ScaleAroundPivot(new Vector2(@global.f_screenScale, @global.f_screenScale), new Vector2(0, 0));

            GUI.depth = -15;
            GUI.skin = skin;

            if(b_loaded)
            {
                if(b_tooltip)
                {
                    i_tooltipWidth = (int)GUI.skin.GetStyle("labelTooltip").CalcSize(new GUIContent(s_tooltip)).x;
                    v_position = new Vector2(x + 43, y + 2);
                    // If the tooltip plus a 50 px margin would pass the right edge, it moves to
                    // the left of the cursor. The y clamp keeps the 55 px tall box on screen.
                    v_position.x = this.i_width <= v_position.x + i_tooltipWidth + 50 ? v_position.x - i_tooltipWidth - 50 : v_position.x;
                    v_position.y = this.i_height - v_position.y <= 55 ? this.i_height - 55 : v_position.y;

                    // Tooltips appear only with the default cursor and non-empty text.
                    if(s_tooltip != string.Empty && s_cursorType == "DefaultCursor_icon")
                        GUI.Label(new Rect(v_position.x, v_position.y, i_tooltipWidth + 20, 55), s_tooltip, "labelTooltip");
                }

                if(t_currentIcon != null)
                    GUI.DrawTexture(new Rect(x - 48, y - 48 + 75, 96, 96), t_currentIcon);
            }
        }
    }
   
    
    public void Update()
    {
        Vector3 v_currentPosition = Input.mousePosition;
        if(v_currentPosition != lastPosition)
        {
            lastPosition = v_currentPosition;
            x = v_currentPosition.x - i_xMod;
            // Example with the scale mode on and f_screenScale 0.5, a 1080 px screen, mouse at
            // (500, 300) and default offsets: x = 490 / 0.5 = 980, y = (1080 - 300 - 4) / 0.5 =
            // 1552, and then 1552 - 37.5 = 1514.5.
            this.y = Screen.height - v_currentPosition.y - i_yMod;
            
            if(@global.b_screenScaleMod)
            {
            	x *= 1 / @global.f_screenScale;
	            this.y *= 1 / @global.f_screenScale;
            }

            this.y = y - ((float)75 * @global.f_screenScale);
        }
    }

    public static void SetCursor(string as_cursorType)
    {
        b_loaded = false;
   	    t_currentIcon = (Texture)Resources.Load("Icons/" + as_cursorType);
        b_loaded = true;

        // The six Heelbrush icons use a larger hotspot offset (20, 10). Every other name gets (10,
        // 4).
        switch(as_cursorType)
        {
	        case "Heelbrush0_icon_c":
        		i_xMod = 20;
	            i_yMod = 10;
                break;
	        case "Heelbrush1_icon_c":
                i_xMod = 20;
	            i_yMod = 10;
                break;
	        case "Heelbrush2_icon_c":
                i_xMod = 20;
	            i_yMod = 10;
                break;
	        case "Heelbrush3_icon_c":
                i_xMod = 20;
	            i_yMod = 10;
                break;
	        case "Heelbrush4_icon_c":
                i_xMod = 20;
	            i_yMod = 10;
                break;
	        case "Heelbrush5_icon_c":
                i_xMod = 20;
		        i_yMod = 10;
                break;
	        default:
	            i_xMod = 10;
	            i_yMod = 4;
                break;
        }

        s_cursorType = as_cursorType;

        // The default cursor loads no icon to draw, so OnGUI shows only its tooltip.
        if(as_cursorType == "DefaultCursor_icon")
            t_currentIcon = null;
    }

    /// <summary>
    /// Uses the texture directly with the default offsets. s_cursorType is left unchanged, so
    /// tooltip display still follows the last name that was set.
    /// </summary>
    public static void SetCursor(Texture at_cursorIcon)
    {
        b_loaded = false;
   	    t_currentIcon = at_cursorIcon;
        b_loaded = true;

        i_xMod = 10;
        i_yMod = 4;
    }

    public static void ShowCursor(bool ab_value)
    {
       	b_gui = ab_value;
    }
	
    public static void SetTooltip(bool ab_value, string as_tooltip)
    {
        b_tooltip = ab_value;
        s_tooltip = as_tooltip;
    }
}
