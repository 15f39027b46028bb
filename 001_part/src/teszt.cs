/*
 * Calls guiGlobal.Init once at start. In OnGUI it draws a 128 by 128 button labelled "random" at
 * screen pixel (50, 300); a click runs a loop of twenty passes with an empty body. szia prints a
 * fixed text to the console.
 */
using UnityEngine;

[System.Serializable]
public class teszt : MonoBehaviour {
	public Texture			t_texture;
	public Texture			t_button;
	public Texture			t_button2;
	public Material			m_guiMaterial;
	
	private float			f_alpha									= 0f;
	private int				i_direction								= -1;
	private float[]			f_alphaSave;
	
	public GameObject		go_showInfo;
	
	public Matrix4x4		tRotation;
	public float			f_angle									= 30;
	public bool				b_rotate								= false;
	
	//lec
	public GameObject 		go_lec;
	
	public GUISkin 			skin;
	
	public float f_value;
	
	public GameObject go;
	
	public void Start () {
		guiGlobal.Init();
	}
	
	public void OnGUI () {
		if (GUI.Button(new Rect (50, 300, 128, 128), "random")) {
			for (int i = 1; i <= 20; i++) {
			}
		}
	}
	
	public void WindowFunction () {
	}
	
	public void  szia (){
		print("szia");
	}
}
