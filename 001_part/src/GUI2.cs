using UnityEngine;

public static class GUI2
{
	public static Rect Window(int i_id, Rect r_rect, GUI.WindowFunction f_function, string s_text)
	{
		return GUI.Window(i_id, r_rect, f_function, s_text);
	}

	public static Rect Window(int i_id, Rect r_rect, GUI.WindowFunction f_function, string s_text, GUIStyle gs_style)
	{
		return GUI.Window(i_id, r_rect, f_function, s_text, gs_style);
	}
}
