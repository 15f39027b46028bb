/*
 * Textures the farm ground for the current profile season and cross-fades to a new texture when
 * that season changes. The material blends two texture slots by _Diff2Diff. The sign of f_dir
 * picks which slot gets the new texture and which way the blend runs. f_value walks between 0 and
 * 1.
 */
using UnityEngine;

[System.Serializable]
public class ground : MonoBehaviour {
	
	GameObject prof;
	profile properties;
	string s_season;
	Texture t_texture; //Shader's texture
	float f_dir;
	float f_value;
	float f_time;
	
	public virtual void Start () {		
		string ls_seasonName = null;
		prof=GameObject.Find("profile");					
		properties=(profile) prof.GetComponent(typeof(profile));
		s_season=profile.s_season;
		
		// Starting negative means the first season change flips it to positive. The new texture
		// then goes into _MainTex2 and the blend fades up from the _MainTex shown now.
		f_dir=-0.2f;		
		f_value=0;
		
		switch (profile.s_season){
			case "Spring":ls_seasonName="Summer";break;
			case "Summer":ls_seasonName="Summer";break;
			case "Fall":ls_seasonName="Fall";break;
			case "Winter":ls_seasonName="Winter";break;
		}
		
		t_texture=(Texture)Resources.Load("Farm/Farm"+ls_seasonName+"Diff01");
		
		renderer.material.SetFloat("_Diff2Diff",f_value);
		renderer.material.SetTexture("_MainTex",t_texture);
	}
	
	public virtual void Update () {
		//Change ground texture when change season
		if (s_season!=profile.s_season){
			s_season=profile.s_season;
			switch (profile.s_season){
				case "Spring":									
					t_texture=(Texture)Resources.Load("Farm/FarmSummerDiff01");
					break;
				case "Summer":									
					t_texture=(Texture)Resources.Load("Farm/FarmSummerDiff01");
					break;
				case "Fall":									
					t_texture=(Texture)Resources.Load("Farm/FarmFallDiff01");
					break;
				case "Winter":									
					t_texture=(Texture)Resources.Load("Farm/FarmWinterDiff01");
					break;
			}
			// A change to Summer loads the texture but leaves both slots and the fade direction
			// untouched.
			if (profile.s_season!="Summer"){
				f_dir*=-1;
				if (f_dir>0)
					renderer.material.SetTexture("_MainTex2",t_texture);
				else
					renderer.material.SetTexture("_MainTex",t_texture);				
			}
		}
		
		if (f_value<1&&f_dir>0){							
			// At 0.2 per second a full fade takes about five seconds. Reaching either end clears
			// the slot that is no longer visible.
			f_value+=f_dir*Time.deltaTime;
			renderer.material.SetFloat("_Diff2Diff",f_value);
			if (f_value>=1)	renderer.material.SetTexture("_MainTex",null);
		}
		
		if (f_value>0&&f_dir<0){
			f_value+=f_dir*Time.deltaTime;
			renderer.material.SetFloat("_Diff2Diff",f_value);
			if (f_value<=0)	renderer.material.SetTexture("_MainTex2",null);
		}
	}
		
	public virtual void Main () { }
}
