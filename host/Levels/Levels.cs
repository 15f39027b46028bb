/*
 * Creates a level's objects in place of its scene. Build maps each scene name to its builder and
 * returns false for any other name. The title menu also fills Engine.Prefabs first; Game loads it
 * before any other level, so later levels find their prefabs. Shared builders make the camera, the
 * HUD and the in-game menus that every game level holds, the inside-building menu, the options
 * pages, and the load and save menus. Obj, Tex, Skin, Text and Audio create the named objects that
 * the scripts' fields point to.
 */
using System.IO;
using UnityEngine;

namespace Host
{
	/// <summary>Creates a level's objects as loading its scene would: the objects its scripts look up, with their inspector fields.</summary>
	public static partial class Levels
	{
		public static bool Build(string level)
		{
			switch (level)
			{
				// Prefabs runs here, on the first level Game loads. Loading it again rebuilds the
				// entries and replaces them key by key.
				case "TitleMenu": Prefabs(); TitleMenu(); return true;
				case "Stable_ios": Stable(); return true;
				case "Farm_ios": Farm(); return true;
				case "Gate_ios": Gate(); return true;
				case "Corral_ios": Corral(); return true;
				case "Training_ios": Training(); return true;
				case "MultiRace2": MultiRace2(); return true;
				// One Workshop builder serves two levels: true for the granary, false for the
				// blacksmith.
				case "Granary_ios": Workshop(true); return true;
				case "Blacksmith_ios": Workshop(false); return true;
				default: return false;
			}
		}

		/// <summary>The prefabs that the scripts load from Resources.</summary>
		static void Prefabs()
		{
			// The AudioSource clip and ac_clockEnd are two separate AudioClip objects that share
			// the name ClockEnd.
			GameObject clockPrefab = Engine.MakeAsset(new GameObject("Clock"));
			Audio(clockPrefab, "ClockEnd");
			clock clockScript = clockPrefab.AddComponent<clock>();
			clockScript.skin = Skin("GUISkinGeneral");
			clockScript.t_body = Tex("ClockBody");
			clockScript.t_glass = Tex("ClockGlass");
			clockScript.t_pendulum = Tex("ClockPendulum");
			clockScript.t_clockHandHour = Tex("ClockHandHour");
			clockScript.t_clockHandMinute = Tex("ClockHandMinute");
			clockScript.t_clockHandSecond = Tex("ClockHandSecond");
			clockScript.t_counter = Tex("ClockCounter");
			clockScript.ac_clockEnd = new AudioClip { name = "ClockEnd" };
			Engine.Prefabs["GUI/Clock"] = clockPrefab;
			// Six types times five levels gives thirty prefabs, from Buildings/Stable1 to
			// Buildings/Granary5, each built without a parent.
			foreach (string type in BuildingTypes)
				for (int level = 1; level <= 5; level++)
					Engine.Prefabs["Buildings/" + type + level] = Engine.MakeAsset(Building(type, level, null));
			Engine.Prefabs["Buildings/Stone"] = Engine.MakeAsset(Look("Stone"));
			SeasonPrefabs();
			// HorsePrefabs reads items.txt from Application.dataPath, which Game.Run has set
			// before the title menu loads.
			HorsePrefabs();
			TrainingPrefabs();
			MultiPrefabs();
		}

		/// <summary>A load or save menu (named LoadMenu or SaveMenu), returning to its parent menu.</summary>
		static GameObject LoadSaveMenu(string name, GameObject parent, GUISkin skin)
		{
			// The menu starts inactive. Both loadSaveMenu and escapeMenu return to the same
			// parent.
			GameObject go = Obj(name, null, false);
			loadSaveMenu menu = go.AddComponent<loadSaveMenu>();
			menu.skin = skin;
			menu.go_parent = parent;
			menu.t_background = Tex("Background");
			menu.t_headerHiRes = Tex("Header");
			menu.t_loadHeaderIconHiRes = Tex("LoadIcon");
			menu.t_saveHeaderIconHiRes = Tex("SaveIcon");
			menu.t_girl = Tex("Girl");
			menu.t_boy = Tex("Boy");
			go.AddComponent<escapeMenu>().go_parent = parent;
			return go;
		}

		/// <summary>What every game level holds: the camera with its sepia effect and the HUD with the in-game menu.</summary>
		static GameObject GameLevel(GUISkin skin)
		{
			GameObject camera = Obj("Main Camera");
			// The tag lets scripts find this camera as the main camera.
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<SepiaToneEffect>();
			camera.AddComponent<cameraSepia>();

			GameObject hud = Obj("HUD");
			// FarmMenu starts inactive and is the only child menu of the HUD's escapeMenu.
			// FarmMenu's own escapeMenu leads back to the HUD.
			GameObject farmMenuObj = Obj("FarmMenu", null, false);
			escapeMenu hudEscape = hud.AddComponent<escapeMenu>();
			hudEscape.e_escType = EscType.Menu;
			hudEscape.go_childMenu = new[] { farmMenuObj };
			hudEscape.skin = skin;
			hud.AddComponent<escapeMenuActivate>();

			farmMenu menu = farmMenuObj.AddComponent<farmMenu>();
			menu.skin = skin;
			menu.t_headerHiRes = Tex("Header");
			menu.t_headerIconHiRes = Tex("HeaderIcon");
			menu.t_texture = Tex("Black");
			menu.go_loadMenu = LoadSaveMenu("LoadMenu", farmMenuObj, skin);
			menu.go_saveMenu = LoadSaveMenu("SaveMenu", farmMenuObj, skin);
			menu.go_options = OptionsMenu(farmMenuObj, skin);
			farmMenuObj.AddComponent<escapeMenu>().go_parent = hud;
			// The store menu and its handler exist only with the iOS publisher or with the Android
			// flag set.
			if (profile.e_publisher == Publisher.iOS || profile.b_isAndroid)
			{
				GameObject storeObj = Obj("StoreMenu", null, false);
				StoreMenu store = storeObj.AddComponent<StoreMenu>();
				store.go_farmMenu = farmMenuObj;
				// The store shares the farm menu's save menu instead of making its own.
				store.go_saveMenu = menu.go_saveMenu;
				store.skin = skin;
				store.t_headerHiRes = Tex("Header");
				store.t_headerIconHiRes = Tex("StoreIcon");
				menu.go_storeMenu = storeObj;
				Obj("StoreHandler").AddComponent<StoreHandler>();
			}
			return camera;
		}

		/// <summary>A level inside a building: what every game level holds, and the menu that leads to the farm and the other buildings.</summary>
		static GameObject InsideLevel(GUISkin skin)
		{
			GameObject camera = GameLevel(skin);
			Obj("InsideBuildingMenu").AddComponent<insideBuildingMenu>().skin = skin;
			InsideSeasons();
			return camera;
		}

		/// <summary>The options and their four sub-menus, each returning to the options.</summary>
		static GameObject OptionsMenu(GameObject parent, GUISkin skin)
		{
			GameObject go = Obj("OptionsMenu", null, false);
			optionsMenu options = go.AddComponent<optionsMenu>();
			options.skin = skin;
			options.t_headerHiRes = Tex("Header");
			options.t_headerIconHiRes = Tex("OptionsIcon");
			go.AddComponent<escapeMenu>().go_parent = parent;

			optionsMenu1 graphics = OptionsPage<optionsMenu1>("OptionsGraphics", go);
			graphics.skin = skin;
			options.go_optionsGraphics = graphics.gameObject;
			optionsMenu2 sound = OptionsPage<optionsMenu2>("OptionsSound", go);
			sound.skin = skin;
			options.go_optionsSound = sound.gameObject;
			optionsMenu3 settings = OptionsPage<optionsMenu3>("OptionsSettings", go);
			settings.skin = skin;
			options.go_optionsSettings = settings.gameObject;
			optionsMenu4 language = OptionsPage<optionsMenu4>("OptionsLanguage", go);
			language.skin = skin;
			options.go_optionsFacebook = language.gameObject;
			return go;
		}

		static T OptionsPage<T>(string name, GameObject options) where T : Component
		{
			// Each page starts inactive, and its escapeMenu leads back to the options menu.
			GameObject go = Obj(name, options, false);
			go.AddComponent<escapeMenu>().go_parent = options;
			return go.AddComponent<T>();
		}

		static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			// The parent is set before the active flag. Objects start active unless told
			// otherwise.
			if (parent != null) go.transform.parent = parent.transform;
			go.SetActive(active);
			return go;
		}

		static Texture2D Tex(string name)
		{
			return new Texture2D { name = name };
		}

		static GUISkin Skin(string name)
		{
			return new GUISkin { name = name };
		}

		static TextAsset Text(string file)
		{
			// "levels.txt" under the data path becomes a TextAsset named "levels".
			return new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, file))) { name = Path.GetFileNameWithoutExtension(file) };
		}

		/// <summary>An AudioSource with its clip; a looped one plays as soon as it is awake.</summary>
		static AudioSource Audio(GameObject go, string clip, bool loop = false)
		{
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = new AudioClip { name = clip };
			// One flag sets both loop and playOnAwake, so looped sources start on their own and
			// one-shot sources wait to be played.
			source.loop = source.playOnAwake = loop;
			return source;
		}
	}
}
