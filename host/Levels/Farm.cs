/*
 * Creates the farm level's objects in place of its scene. Farm makes a level-1 building, upgrade
 * effects and a highlight for each entry in BuildingTypes, then the info building, the highlight
 * controller, the camera effects, the ambience, the grass, and the farm script with its rainbow
 * and clover prefabs. After that come the locators, the seasonal ground, fence, bush and forest, a
 * tree prefab for treePlaceing, the sun's colours, seven fogs, and the weathers for each season.
 * Bonus, FarmWeathers, Building, Look and Fog build these parts. Levels.Prefabs also uses Building
 * to make every Buildings/TypeN prefab.
 */
using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		/// <summary>
		/// The order of this list matters: highlights[i] belongs to BuildingTypes[i].
		/// Levels.Prefabs builds levels 1 to 5 for each type, and the lower-case names become the
		/// parents under Buildings.
		/// </summary>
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
				// Building returns the TypeN object; its "Select" + type child is the highlight
				// collected here.
				highlights[i] = Building(BuildingTypes[i], 1, parent).transform.Find("Select" + BuildingTypes[i]).gameObject;
				// Each building parent gets an upgrade effect: a sound and two particle emitters.
				GameObject fx = Obj("BuildingUpgradeFX", parent);
				Audio(fx, "BuildingUpgrade");
				Obj("Sparks", fx).AddComponent<ParticleEmitter>();
				Obj("Smoke", fx).AddComponent<ParticleEmitter>();
			}

			// The info building stands at its last level, 5, under its own parent; its collider
			// has both the building and the infoBuilding scripts.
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

			// highlightInteractive gets the six building highlights in BuildingTypes order;
			// SelectInfoBuilding is not among them.
			Obj("Highlights").AddComponent<highlightInteractive>().go_objects = highlights;

			Bloom bloom = camera.AddComponent<Bloom>();
			// The Bloom on the camera is handed to cameraQuality.
			camera.AddComponent<cameraQuality>().sc_bloomEffect = bloom;
			Audio(Obj("FarmAmbience"), "FarmAmbience").gameObject.AddComponent<soundPlayerLooped>();
			Renderer grassRenderer = Obj("Grass").AddComponent<Renderer>();
			grassRenderer.gameObject.AddComponent<grass>();
			farm theFarm = Obj("Farm").AddComponent<farm>();
			theFarm.go_grass = grassRenderer.gameObject;
			theFarm.go_rainbow = Bonus("Rainbow", "RainbowArc");
			// The arc's tint starts with alpha 0, fully transparent.
			theFarm.go_rainbow.transform.Find("RainbowArc").renderer.material.SetColor("_TintColor", new Color(1, 1, 1, 0));
			theFarm.go_rainbow.transform.Find("RainbowArc").gameObject.AddComponent<rainbow>();
			theFarm.go_clover = Bonus("Clover", "CloverLeaf");
			theFarm.go_clover.transform.Find("CloverLeaf").gameObject.AddComponent<clover>();
			GameObject stones = Obj("BuildingLocator");
			// One stone for each place in this list, all under BuildingLocator.
			foreach (string place in new[] { "stable", "gate", "corral", "granary", "blacksmith" }) Obj(place + "Stone", stones);
			GameObject locators = Obj("Locators");
			// The locator names repeat: two rainbow and three clover, under one parent.
			foreach (string place in new[] { "rainbow", "rainbow", "clover", "clover", "clover" }) Obj(place, locators);

			Look("Ground").AddComponent<ground>();
			Look("Fence", "Fence01").AddComponent<itemSeason>();
			bush shrubs = Look("Bush").AddComponent<bush>();
			shrubs.b_fade = true;
			shrubs.f_fadeTime = 5f;
			Renderer forestRenderer = Obj("Forest").AddComponent<Renderer>();
			// The four materials go in spring, summer, fall, winter order, and the forest fields
			// below read them by that index.
			forestRenderer.materials = new[] { new Material { name = "ForestSpring" }, new Material { name = "ForestSummer" }, new Material { name = "ForestFall" }, new Material { name = "ForestWinter" } };
			forest woods = forestRenderer.gameObject.AddComponent<forest>();
			woods.m_spring = forestRenderer.materials[0];
			woods.m_summer = forestRenderer.materials[1];
			woods.m_fall = forestRenderer.materials[2];
			woods.m_winter = forestRenderer.materials[3];

			GameObject treePrefab = Obj("Tree");
			Animation treeAnimation = treePrefab.AddComponent<Animation>();
			treeAnimation.AddState("Wind", 4f);
			treeAnimation.AddState("Storm", 2f);
			foreach (string part in new[] { "TreeAMesh", "BranchA", "BranchB" }) Obj(part, treePrefab).AddComponent<Renderer>();
			treePrefab.AddComponent<tree>();
			// The tree becomes an asset that treePlaceing receives as its prefab; Trees also holds
			// two TreeDummy children.
			Engine.MakeAsset(treePrefab);
			GameObject trees = Obj("Trees");
			Obj("TreeDummy", trees);
			Obj("TreeDummy", trees);
			trees.AddComponent<treePlaceing>().go_treePrefab = treePrefab;

			Light sunLight = Obj("Sun").AddComponent<Light>();
			sun theSun = sunLight.gameObject.AddComponent<sun>();
			// Each season gets its own sun colour, and each weather its own intensity: 1 when
			// sunny, 0.9 with a rainbow, 0.6 for fog, rain and snow, and 0.4 for storm and
			// blizzard.
			theSun.c_springColor = new Color(1f, 0.95f, 0.85f);
			theSun.c_summerColor = new Color(1f, 0.9f, 0.7f);
			theSun.c_fallColor = new Color(1f, 0.75f, 0.5f);
			theSun.c_winterColor = new Color(0.8f, 0.85f, 1f);
			theSun.f_sunnyIntensity = 1f;
			theSun.f_rainbowIntensity = 0.9f;
			theSun.f_fogIntensity = theSun.f_rainIntensity = theSun.f_snowIntensity = 0.6f;
			theSun.f_stormIntensity = theSun.f_blizzardIntensity = 0.4f;

			// Fog creates each of these seven objects inactive.
			GameObject fogs = Obj("FarmFog");
			farmFogControl fogControl = fogs.AddComponent<farmFogControl>();
			fogControl.go_sunny = Fog("FogSunny", fogs);
			fogControl.go_fog = Fog("FogFog", fogs);
			fogControl.go_storm = Fog("FogStorm", fogs);
			fogControl.go_rainbow = Fog("FogRainbow", fogs);
			fogControl.go_rain = Fog("FogRain", fogs);
			fogControl.go_snow = Fog("FogSnow", fogs);
			fogControl.go_blizzard = Fog("FogBlizzard", fogs);

			GameObject weathers = Obj("FarmWeather");
			weatherControlFarm control = weathers.AddComponent<weatherControlFarm>();
			control.go_springWeather = FarmWeathers("Spring", weathers);
			control.go_summerWeather = FarmWeathers("Summer", weathers);
			control.go_fallWeather = FarmWeathers("Fall", weathers);
			control.go_winterWeather = FarmWeathers("Winter", weathers);
		}

		/// <summary>A rainbow or clover prefab: the bonus, a child that shows it, is clicked and sounds.</summary>
		static GameObject Bonus(string name, string shown)
		{
			// The shown child holds the renderer, the collider and a sound clip named after the
			// bonus. The whole prefab is returned as an asset.
			GameObject prefab = Obj(name);
			GameObject child = Obj(shown, prefab);
			child.AddComponent<Renderer>();
			child.AddComponent<Collider>();
			Audio(child, name);
			return Engine.MakeAsset(prefab);
		}

		/// <summary>The weathers of a season on the farm, switched off: each named like its weather, with its particles and its sound.</summary>
		static GameObject[] FarmWeathers(string season, GameObject parent)
		{
			// For "Spring", the container is SpringWeathers.
			GameObject container = Obj(season + "Weathers", parent);
			string[] names = WeathersOf(season);
			GameObject[] result = new GameObject[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				result[i] = Weather(names[i]);
				result[i].transform.parent = container.transform;
				// Each weather starts inactive.
				result[i].SetActive(false);
				// Each weather gets its own particle asset, set to emit, as the only element of
				// its go_particleFX.
				GameObject fx = Engine.MakeAsset(Obj(names[i] + "Particles"));
				fx.AddComponent<ParticleEmitter>().emit = true;
				fx.AddComponent<weatherFX>();
				result[i].GetComponent<weather>().go_particleFX = new[] { fx };
			}
			return result;
		}

		/// <summary>A building at a level, as its prefab Buildings/TypeN holds it: the collider with its script, and the highlight beside it.</summary>
		static GameObject Building(string type, int level, GameObject parent)
		{
			// For "Stable" at level 3 this makes Stable3, holding StableCollider, SelectStable and
			// StableMesh. The mesh's summer texture path is Buildings/Textures/Stable3.
			GameObject go = Obj(type + level, parent);
			GameObject collider = Obj(type + "Collider", go);
			collider.AddComponent<Collider>();
			collider.AddComponent<building>();
			Obj("Select" + type, go);
			Look(type + "Mesh", null, go).AddComponent<buildingSeason>().s_summer = "Buildings/Textures/" + type + level;
			return go;
		}

		/// <summary>An object that shows a material, with its main texture where the scene gives one.</summary>
		static GameObject Look(string name, string texture = null, GameObject parent = null)
		{
			GameObject go = Obj(name, parent);
			// The material takes the object's name; a main texture is set only when one is given.
			Material material = go.AddComponent<Renderer>().material;
			material.name = name;
			if (texture != null) material.mainTexture = Tex(texture);
			return go;
		}

		static GameObject Fog(string name, GameObject parent)
		{
			GameObject go = Obj(name, parent, false);
			fog theFog = go.AddComponent<fog>();
			// Sunny and rainbow fog has a density of 0.002; every other fog is ten times thicker,
			// at 0.02. All of them share one colour.
			theFog.f_density = name == "FogSunny" || name == "FogRainbow" ? 0.002f : 0.02f;
			theFog.c_color = new Color(0.7f, 0.7f, 0.75f);
			return go;
		}
	}
}
