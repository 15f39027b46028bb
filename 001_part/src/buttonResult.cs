/*
 * Shows one text label that fades in, then fades out while growing, and destroys its GameObject 5
 * seconds after Start. Callers place it with SetRect and start it with SetText. Nothing is drawn
 * until SetText sets b_show. Scaling pivots at the rect's left edge, centred vertically.
 */
using UnityEngine;

[System.Serializable]
public class buttonResult : MonoBehaviour {
	private Rect r_rect;
	private Texture t_texture;
	private string s_text;
	private bool b_show;
	private float f_alpha;
	private int i_fadeDirection;
	private float f_scale;
	private int i_x;
	private int i_y;
	public GUISkin skin;
	private int i_width;
	private int i_height;
	
	public virtual void Start() {
		i_width = Screen.width;
		i_height = Screen.height;
		if (global.b_screenScaleMod) {
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		f_scale = 0.5f;
		// The object is removed after 5 seconds whether or not the fade has finished.
		Destroy(gameObject, 5);
	}
	
	public virtual void OnGUI() {
		int i_labelWidth;
		GUI.skin = skin;
		if (b_show) {
			if (global.b_screenScaleMod) {
				GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0, 0));
			}
			guiGlobal.SetAlpha(f_alpha);
			if ((i_fadeDirection) == 1) {
				GUIUtility.ScaleAroundPivot(new Vector2(f_scale, f_scale), new Vector2(i_x, i_y));
				f_alpha = guiGlobal.Fade(1, 1, f_alpha, 1.5f);
			}
			if ((i_fadeDirection) == -1) {
				GUIUtility.ScaleAroundPivot(new Vector2(f_scale, f_scale), new Vector2(i_x, i_y));
				f_alpha = guiGlobal.Fade(-1, 0, f_alpha, 1.5f);
				// Scale starts at 0.5 and grows by 1 per second during the fade-out.
				f_scale += Time.deltaTime;
			}
			// Once alpha reaches 1 the label switches to fading out.
			if ((f_alpha) >= 1) {
				i_fadeDirection = -1;
			}
			// The width is measured with five spaces of padding on each side of the text; the
			// height is fixed at 75.
			i_labelWidth = ((int)(GUI.skin.GetStyle("label40YellowTraining").CalcSize(new GUIContent(("     " + s_text) + "     ")).x));
			GUI.Label(new Rect(r_rect.x, r_rect.y, i_labelWidth, 75), s_text, "label40YellowTraining");
		}
	}
	
	public virtual void SetRect(Rect ar_rect) {
		r_rect = ar_rect;
		i_x = ((int)(r_rect.x));
		// For a rect at (100, 200) with height 50 the pivot is (100, 225).
		i_y = ((int)(r_rect.y + (r_rect.height / 2)));
	}
	
	public virtual void SetText(string as_text) {
		s_text = as_text;
		i_fadeDirection = 1;
		b_show = true;
	}
}
