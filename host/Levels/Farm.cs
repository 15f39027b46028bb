using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		static readonly string[] BuildingTypes = { "Stable", "Gate", "Well", "Blacksmith", "Corral", "Granary" };

		/// <summary>The farm: each building under its parent, at level 1 as the scene holds it, the info building (never upgraded: its level is the last), and the highlights.</summary>
		static void Farm()
		{
			GUISkin skin = Skin("GUISkinGeneral");
			GameObject camera = GameLevel(skin);

			GameObject buildings = Obj("Buildings");
			GameObject[] highlights = new GameObject[BuildingTypes.Length];
			for (int i = 0; i < BuildingTypes.Length; i++)
			{
				GameObject parent = Obj(BuildingTypes[i].ToLower(), buildings);
				highlights[i] = Building(BuildingTypes[i], 1, parent).transform.Find("Select" + BuildingTypes[i]).gameObject;
				GameObject fx = Obj("BuildingUpgradeFX", parent);
				Audio(fx, "BuildingUpgrade");
				Obj("Sparks", fx).AddComponent<ParticleEmitter>();
				Obj("Smoke", fx).AddComponent<ParticleEmitter>();
			}

			GameObject infoLevel = Obj("InfoBuilding5", Obj("infoBuilding", buildings));
			GameObject infoCollider = Obj("InfoBuildingCollider", infoLevel);
			infoCollider.AddComponent<Collider>();
			infoCollider.AddComponent<building>();
			Obj("SelectInfoBuilding", infoCollider);
			infoBuilding info = infoCollider.AddComponent<infoBuilding>();
			info.go_camera = camera;
			info.skin = skin;
			info.t_header = Tex("Header");
			info.t_horizontalBar = Tex("HorizontalBar");

			Obj("Highlights").AddComponent<highlightInteractive>().go_objects = highlights;
		}

		/// <summary>A building at a level, as its prefab Buildings/TypeN holds it: the collider with its script, and the highlight beside it.</summary>
		static GameObject Building(string type, int level, GameObject parent)
		{
			GameObject go = Obj(type + level, parent);
			GameObject collider = Obj(type + "Collider", go);
			collider.AddComponent<Collider>();
			collider.AddComponent<building>();
			Obj("Select" + type, go);
			return go;
		}
	}
}
