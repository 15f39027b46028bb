/*
 * Tracks whether the game panel is open from this object's active state. Enabling it clears the
 * panel flag, marks the profile ready and turns sepia off. Disabling it does the reverse, turning
 * sepia on only above quality level 0.
 */
using UnityEngine;

public class escapeMenuActivate : MonoBehaviour 
{
	private GameObject prof;
	private profile properties;
	public GameObject go_storeMenu;
	
	private GameObject go_camera;
	private SepiaToneEffect sc_sepia;
	private Blur sc_blur;
	
	// Use this for initialization
	void Start () 
	{
		prof=GameObject.Find("profile");
		properties=(profile)prof.GetComponent(typeof(profile));
		profile.b_ready=true;
		
		go_camera=GameObject.Find("Main Camera");
		sc_sepia=(SepiaToneEffect)go_camera.GetComponent(typeof(SepiaToneEffect));
		sc_sepia.enabled=false;
	} // Start
	
	// Nécessaire car ce GO peut être activé alors qu'il est désactivé ..
	void OnEnable()
	{
		@global.b_panelOpen=false;
	
		// OnEnable can run before Start on the first activation, before the profile and camera are
		// looked up; these checks skip those steps then.
		if(properties!=null) profile.b_ready=true;
		if(go_camera!=null) go_camera.SendMessage("SetSepia",false);
	} // OnEnable
	
	void OnDisable()
	{
		@global.b_panelOpen=true;
	
		profile.b_ready=false;
		if((go_camera!=null)&&(QualitySettings.GetQualityLevel()!=0))
		{
			sc_sepia.enabled=true;
			go_camera.SendMessage("SetSepia",true);
		}
	} // OnDisable
	
	void ShowStore()
	{
		if(go_storeMenu!=null) 
		{
			go_storeMenu.SetActive(true);
			// Disabling this object runs OnDisable, which marks the panel open while the store
			// shows.
			gameObject.SetActive(false);
		}
	} // ShowStore
} // CLASS
