/*
 * Keeps static state that other scripts read, such as screen scale and open-panel flags, and
 * formats seconds as clock text. At start the component persists across scene loads and sends its
 * inspector collectible flag to the components on its own object.
 */
using UnityEngine;

[System.Serializable]
public class @global : MonoBehaviour {
	
	//Global variables
	static public float f_screenScale=1.0f;		
	static public float f_screenDiameter;
	[HideInInspector] static public float f_bgOffsetY;

	//Static screen variables
	static public bool b_screenScaleMod;
	static public int i_modWidth,i_modHeight;
	
	[HideInInspector] static public GameObject go_GAadapter;
	
	//Panels opened?
	static public bool b_panelOpen,b_shopOpen;
	[HideInInspector] static public bool b_autoSaveEnabled;
	
	//Collectible settings
	[HideInInspector] static public bool b_collectibleOnStandAlone;
	public bool collectibleOnStandAlone=true;
	
	public virtual void Start () {
		DontDestroyOnLoad(this);
		b_collectibleOnStandAlone=collectibleOnStandAlone;
		this.SendMessage("SetCollectibles",b_collectibleOnStandAlone);
	}
	
	public static string GetTimeAsString(int ai_seconds){
		// Example: 125 seconds gives 2 minutes and 5 seconds, returned as "02:05".
		var l_minutes=Mathf.FloorToInt(ai_seconds/60);						
		var l_seconds=ai_seconds-(l_minutes*60);
		return l_minutes.ToString("00")+":"+l_seconds.ToString("00");
	}
	
    public virtual void Main() { }
}
