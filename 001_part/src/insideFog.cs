/*
 * At start, activates the one inspector-assigned fog object that matches profile.s_season
 * ("Spring", "Summer", "Fall" or "Winter"). The other three fog objects are left unchanged.
 */
using System;
[Serializable]
public class insideFog : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject go_springFog;
    public UnityEngine.GameObject go_summerFog;
    public UnityEngine.GameObject go_fallFog;
    public UnityEngine.GameObject go_winterFog;
    
    private UnityEngine.GameObject go_activated;


	public virtual void  Start (){
		System.String season = profile.s_season;
		
		if(season == "Spring")
			go_activated = go_springFog;
		else if(season == "Summer")
			go_activated = go_summerFog;
		else if(season == "Fall")
			go_activated = go_fallFog;
		else if(season == "Winter")
			go_activated = go_winterFog;

		go_activated.SetActive(true);
	}
	
	public virtual void  Main (){}
}
