/*
 * Stores an AutoAccelerate setting in PlayerPrefs, defaulting to on, and in the editor or debug
 * builds shows a button that toggles it.
 */
using UnityEngine;

public class Options : MonoBehaviour 
{	
	private string key;
	
	private void Awake()
	{
		key = "AutoAccelerate";
	
		if(!PlayerPrefs.HasKey(key))
		{
			PlayerPrefs.SetInt(key, 1);
		}
	}

	private void OnGUI()
	{
		if(!Application.isEditor && !Debug.isDebugBuild)
		{
			return;
		}
		
		bool b_auto = PlayerPrefs.GetInt("AutoAccelerate") == 1;
		
		if(GUI.Button(new Rect(20,20,150,50), "Auto accelerate " + (b_auto ? "on" : "off")))
		{
			if(b_auto)
			{
				PlayerPrefs.SetInt("AutoAccelerate", 0);
			}
			else
			{
				PlayerPrefs.SetInt("AutoAccelerate", 1);
			}
		}

	}
}
