using UnityEngine;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

[System.Serializable]
public class profile : MonoBehaviour
{
	// build flags: the full desktop build
	public static bool b_demo = false;
	public static Publisher e_publisher = Publisher.None;
	public static bool b_isAndroid = false;
	public static bool b_hiRes = true;

	// options
	public static string language = "english";
	public static float f_soundVolume = 1f;
	public static float f_musicVolume = 1f;
	public static bool b_tutorial = true;
	public static bool b_autoSave = true;

	// game state
	public static bool b_ready = true;
	public static bool b_newGame = false;
	public static bool b_gui = true;
	public static bool b_final = false;
	public static string currentBuilding = string.Empty;
	public static string s_season = "Spring";
	public static string s_character = "Girl";
	public static int i_seconds = 0;

	public void Awake()
	{
		DontDestroyOnLoad(this);
		guiGlobal.Init();
	}

	public static float PlayAudioClip(string as_clip, Vector3 av_position, float af_volume)
	{
		AudioClip o_clip = (AudioClip)Resources.Load("Sound/FXGUI/" + as_clip, typeof(AudioClip));
		if (o_clip == null) return 0f;
		AudioSource.PlayClipAtPoint(o_clip, av_position, af_volume);
		return o_clip.length;
	}

	public void LoadGame(int ai_slot)
	{
	}

	public void DoAutoSave()
	{
	}
}
