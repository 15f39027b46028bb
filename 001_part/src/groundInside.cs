/*
 * Picks an interior floor texture from the object's name and the profile season, then loads it
 * from InsideBuilding. Unless the quality level is 0, it also tells the grass object how to
 * animate for that season.
 */
using UnityEngine;

[System.Serializable]
public class groundInside : MonoBehaviour {
	Texture t_texture;
	public GameObject go_grass;
	
	public virtual void Start () {			
		string ls_texture=null;
		// Names starting with TrainingA or TrainingB share one texture set; other names use their
		// own name. Example: "Stable" in Fall loads InsideBuilding/Stable_Fall.
		if (this.name.StartsWith("Training")){
			if (this.name.StartsWith("TrainingA")){
				ls_texture="TrainingA_BG_";
			}
			if (this.name.StartsWith("TrainingB")){
				ls_texture="TrainingB_BG_";
			}			
		}else{
			ls_texture=this.name+"_";
		}
		
		switch (profile.s_season){
			// Spring reuses the Summer texture.
			case "Spring":						
				ls_texture+="Summer";
				if (QualitySettings.GetQualityLevel()!=0)go_grass.SendMessage("SetRun",true,SendMessageOptions.DontRequireReceiver);
				break;
			case "Summer":								
				ls_texture+=profile.s_season;
				if (QualitySettings.GetQualityLevel()!=0)go_grass.SendMessage("SetRun",true,SendMessageOptions.DontRequireReceiver);
				break;
			case "Fall":				
				ls_texture+=profile.s_season;
				if (QualitySettings.GetQualityLevel()!=0){
					go_grass.SendMessage("SetColorLerp",1.0f,SendMessageOptions.DontRequireReceiver);
					go_grass.SendMessage("SetRun",true,SendMessageOptions.DontRequireReceiver);				
				}
				break;
			// Winter stops the grass running; Fall also sets its colour lerp to 1.
			case "Winter":							
				ls_texture+=profile.s_season;
				if (QualitySettings.GetQualityLevel()!=0)go_grass.SendMessage("SetRun",false,SendMessageOptions.DontRequireReceiver);
				break;
		}
		
		t_texture=(Texture)Resources.Load("InsideBuilding/"+ls_texture);
		
		renderer.material.SetTexture("_MainTex",t_texture);
	}
	
    public virtual void Main() { }
}
