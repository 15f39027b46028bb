/*
 * Idle hint: after f_timeLimit seconds with no key press or mouse movement, it activates
 * go_objects one by one every half second and broadcasts StartFade to each one it switched on. Any
 * input resets the cycle. Everything pauses while a panel is open or the Main Camera's
 * SepiaToneEffect is enabled, which CheckSepia polls each second. On a Farm level, when
 * horseNumber is 1 and horsesProperties[1] starts with Colt, go_objects[0] pulses instead and the
 * idle cycle is skipped until CheckColt sees those conditions fail.
 */
using UnityEngine;

[System.Serializable]
public class highlightInteractive : MonoBehaviour {
	public GameObject[] go_objects;
	
	int i_iter;
	float f_timeLimit;	
	float f_timer;
	bool b_highlighting;	
	bool b_prevActive;
	bool b_sepiaEnabled;
	GameObject prof;
	profile properties;
	Vector2 v_mouse;
	GameObject go_camera;
	SepiaToneEffect sc_sepia;
	bool b_onlyColt;
	
	public highlightInteractive () {
		f_timeLimit=20.0f;
	}
		
	public virtual void Start () {
		prof=GameObject.Find("profile");					
		properties=(profile) prof.GetComponent(typeof(profile));
		
		i_iter=-1;
		f_timer=0;
		b_highlighting=false;
		//Sepia setup
		go_camera=GameObject.Find("Main Camera");
		sc_sepia=(SepiaToneEffect)go_camera.GetComponent(typeof(SepiaToneEffect));
		InvokeRepeating("CheckSepia",1,1);
		
		//Colt highlight		
		b_onlyColt=properties.horseNumber==1&&profile.horsesProperties[1].StartsWith("Colt")&&Application.loadedLevelName.Contains("Farm");
		if (b_onlyColt){
			go_objects[0].SetActive(true);
			go_objects[0].BroadcastMessage("StartPulse",SendMessageOptions.DontRequireReceiver);
			InvokeRepeating("CheckColt",0.1f,0.1f);
		}				
	}
	
	public virtual void CheckColt () {
		if (properties.horseNumber!=1||!profile.horsesProperties[1].StartsWith("Colt")||!Application.loadedLevelName.Contains("Farm")){
			go_objects[0].SetActive(false);
			b_onlyColt=false;
			CancelInvoke("CheckColt");
		}
	}
	
	public virtual void Update () {
		
		if (@global.b_panelOpen)		return;
		if (b_sepiaEnabled)				return;
		
		// Key presses reset even in colt mode; mouse movement is only checked after the colt
		// return.
		if (Input.anyKeyDown)	Reset();				
		
		if (b_onlyColt)					return;
		
		if (v_mouse!=(Vector2)Input.mousePosition){
			v_mouse=Input.mousePosition;
			Reset();
		}
		
		if (!b_highlighting){
			f_timer+=Time.deltaTime;
			if (f_timer>f_timeLimit){
				i_iter=-1;
				// With an empty array nothing starts and the timer keeps counting.
				if (go_objects.Length>0){
					f_timer=0;
					b_highlighting=true;
					InvokeRepeating("DoHighlight",0.5f,0.5f);
				}
			}
		}
	}
	
	public virtual void Reset () {
		f_timer=0;
		b_highlighting=false;
		CancelInvoke("DoHighlight");
		// Only the object at the current index is switched off, and only if it was inactive before
		// this cycle turned it on.
		if (!b_prevActive&&i_iter>-1&&i_iter<go_objects.Length){			
			go_objects[i_iter].SetActive(false);
		}
		i_iter=-1;
	}
	
	public virtual void DoHighlight () {		
		i_iter++;
		if (i_iter<go_objects.Length){
			b_prevActive=go_objects[i_iter].activeInHierarchy;
			if (!b_prevActive){
				go_objects[i_iter].SetActive(true);
				go_objects[i_iter].BroadcastMessage("StartFade",SendMessageOptions.DontRequireReceiver);		
			}
		}else{
			b_highlighting=false;
			CancelInvoke("DoHighlight");
		}
	}
	
	public virtual void CheckSepia () {
		if (sc_sepia.enabled&&!b_sepiaEnabled){			
			Reset();
			b_sepiaEnabled=true;						
		}else if (!sc_sepia.enabled&&b_sepiaEnabled)
			b_sepiaEnabled=false;
	}
	
	/// <summary>
	/// On first enable OnEnable runs before Start, while sc_sepia is still null, so Start sets up
	/// the polling. This restarts it after OnDisable has cancelled it.
	/// </summary>
	public virtual void OnEnable () {
		if (sc_sepia!=null) InvokeRepeating("CheckSepia",1,1);
	}
	
	public virtual void OnDisable () {
		b_highlighting=false;
		CancelInvoke("DoHighlight");
		CancelInvoke("CheckSepia");	
	}
	
    public virtual void Main() { }
}
