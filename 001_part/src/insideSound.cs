/*
 * At start, instantiates every GameObject found in the resources folder for the current building
 * and season. Spring and Summer share one folder.
 */
using System;
[Serializable]
public class insideSound : UnityEngine.MonoBehaviour
{


	public virtual void  Start (){
		System.String strSeason = null;
		System.Object[] objs = null;
		System.String season = profile.s_season;

		if(season == "Spring")
			strSeason = "SpringSummer";
		else if(season == "Summer")
			strSeason = "SpringSummer";
		else if(season == "Fall")
			strSeason = "Fall";
		else if(season == "Winter")
			strSeason = "Winter";
			
		// For example, the Stable in Summer loads from "InsideSound/Stable/SpringSummer".
		objs = UnityEngine.Resources.LoadAll((((("")+"InsideSound/")+profile.currentBuilding)+"/")+strSeason,typeof(UnityEngine.GameObject));
		{
			System.Object[] loaded = objs;
			for(int index = 0; index < ((System.Array)loaded).Length; index++)
			{
				System.Object obj = (System.Object)loaded[index];
				UnityEngine.Object.Instantiate(((UnityEngine.Object)obj));
			}
		}
	}
	
	public virtual void  Main (){}
}
