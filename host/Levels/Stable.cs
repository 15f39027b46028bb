using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		/// <summary>The Stable: the horse of the current box, its box and hooks, and the shop.</summary>
		static void Stable()
		{
			GUISkin skin = Skin("GUISkinGeneral");
			InsideLevel(skin);

			GameObject inside = Obj("Inside");
			GameObject building = Obj("InsideBuilding", inside);
			Obj("Horse", building);
			Obj("Stone", building);
			Obj("HorseRootStart").transform.position = new Vector3(-6, 0, 0);
			Obj("HorseRootCenter").transform.position = Vector3.zero;
			Obj("HorseRootEnd").transform.position = new Vector3(6, 0, 0);
			Obj("HorseFade").AddComponent<horseFade>().t_fade = Tex("Fade");
			Obj("Shop");
			GameObject ambience = Obj("StableAmbience");
			ambience.tag = "SoundFX";
			Audio(ambience, "StableAmbience", true);
			ambience.AddComponent<soundVolumeSet>();

			horseSelect select = Obj("HorseSelect").AddComponent<horseSelect>();
			select.skin = skin;
			select.t_nameBar = Tex("NameBar");
			select.t_nameBox = Tex("NameBox");
			select.t_goldBar = Tex("GoldBar");
			select.t_orangeBar = Tex("OrangeBar");
			select.t_cyanBar = Tex("CyanBar");
		}
	}
}
