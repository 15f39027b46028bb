/*
 * Builds the first level: a profile object with tutorial, autosave, info and level-loader
 * children, the language dictionary, the music center, the cursor and the global objects. It then
 * sets up the chain of title screens. The five menu roots are created before any menu component,
 * so each component can reference the others: the intro leads to the language menu, the language
 * menu to the main menu, and the main menu to the story title, credits and load menu. The story
 * leads on to character creation, and credits returns to the main menu.
 */
using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		/// <summary>
		/// Sets the number of story pages, loaded as textures Story01 to Story05.
		/// </summary>
		const int StoryPages = 5;

		/// <summary>The first level: the objects that live through every level, and the title screens.</summary>
		static void TitleMenu()
		{
			GUISkin skin = Skin("GUISkinMenu");

			GameObject prof = Obj("profile", null, false);
			profile properties = prof.AddComponent<profile>();
			// The GPGHandler is added only when profile.b_isAndroid is set; the interstitial
			// handler below follows the same rule.
			if (profile.b_isAndroid) prof.AddComponent<GPGHandler>();
			properties.ta_itemDB = Text("items.txt");
			properties.ta_recipes = Text("recipes.txt");
			Obj("Tutorial", prof).AddComponent<tutorial>().skin = skin;
			Obj("AutoSave", prof).AddComponent<autoSave>();
			GameObject info = Obj("ShowInfo", prof);
			Audio(info, "Money_1");
			// ShowInfo uses the general skin, while the other title screens use the menu skin.
			info.AddComponent<showInfo>().skin = Skin("GUISkinGeneral");
			levelLoader loader = Obj("LevelLoader", prof).AddComponent<levelLoader>();
			loader.t_texture = Tex("Black");
			loader.t_loading = Tex("Loading");
			loader.gs_demoWatermark = new GUIStyle { name = "demoWatermark" };
			loader.gs_loadingTip = new GUIStyle { name = "loadingTip" };

			dictionary dict = Obj("Dictionary").AddComponent<dictionary>();
			dict.ta_qdtsDB_EN = Text("qdtsDBunicode_EN.txt");
			dict.ta_qdtsDB_FR = Text("qdtsDBunicode_FR.txt");
			dict.ta_qdtsDB_ES = Text("qdtsDBunicode_ES.txt");
			dict.ta_qdtsDB_DE = Text("qdtsDBunicode_DE.txt");
			dict.ta_qdtsDB_HU = Text("qdtsDBunicode_HU.txt");
			dict.ta_qdtsDB_RU = Text("qdtsDBunicode_RU.txt");

			GameObject music = Obj("MusicCenter", null, false);
			string[] tracks = { "Spring", "Summer", "Fall", "Winter", "Training", "Intro" };
			GameObject[] musics = new GameObject[tracks.Length];
			// Each of the six tracks gets its own child with a source and a music component, and
			// musicCenter receives them in this order.
			for (int i = 0; i < tracks.Length; i++)
			{
				musics[i] = Obj(tracks[i], music, false);
				Audio(musics[i], tracks[i], true);
				musics[i].AddComponent<music>();
			}
			music.AddComponent<musicCenter>().go_musics = musics;

			Obj("MouseCursor").AddComponent<mouseCursor>().skin = skin;
			GameObject glob = Obj("global");
			glob.AddComponent<@global>();
			glob.AddComponent<GAAdapter>();

			// These roots are created before any menu component, so the references assigned below
			// already exist.
			GameObject mainMenuObj = Obj("MainMenu", null, false);
			GameObject languageObj = Obj("LanguageMenu", null, false);
			GameObject titleObj = Obj("MainTitle", null, false);
			GameObject creditsObj = Obj("CreditsMenu", null, false);
			GameObject characterObj = Obj("CharacterMenu", null, false);

			intro splash = Obj("Intro").AddComponent<intro>();
			// The splash is a new, blank 1024 × 768 texture named Splash.
			splash.t_picture = new Texture2D(1024, 768) { name = "Splash" };
			splash.go_next = languageObj;

			languageMenu language = languageObj.AddComponent<languageMenu>();
			language.go_menu = mainMenuObj;
			language.prof = prof;
			language.t_background = Tex("Background");
			language.gui_skin = skin;
			language.go_dictionary = dict.gameObject;
			language.go_musicCenter = music;

			mainMenu menu = mainMenuObj.AddComponent<mainMenu>();
			menu.prof = prof;
			menu.go_main = titleObj;
			menu.go_creditsMenu = creditsObj;
			menu.t_background = Tex("Background");
			menu.t_headerHiRes = Tex("Header");
			menu.t_headerIconHiRes = Tex("HeaderIcon");
			menu.t_headerLowRes = Tex("HeaderLowRes");
			menu.t_cloudHiRes = new Texture[] { Tex("Cloud1"), Tex("Cloud2"), Tex("Cloud3"), Tex("Cloud4") };
			// The high- and low-resolution cloud lists hold the same four textures.
			menu.t_cloudLowRes = new Texture[] { Tex("Cloud1"), Tex("Cloud2"), Tex("Cloud3"), Tex("Cloud4") };
			menu.skin = skin;
			menu.go_smoke = Obj("Smoke", null, false);
			if (profile.b_isAndroid) menu.go_interstitialHandler = Obj("InterstitialHandler").AddComponent<InterstitialHandler>().gameObject;

			mainTitle story = titleObj.AddComponent<mainTitle>();
			story.t_background = Tex("Background");
			story.t_window = Tex("Window");
			story.t_mainTitle = new Texture[StoryPages];
			story.o_props = new MovingIntroPic[StoryPages];
			for (int i = 0; i < StoryPages; i++)
			{
				story.t_mainTitle[i] = Tex("Story0" + (i + 1));
				// Every page zooms between 1 and 1.1.
				story.o_props[i] = new MovingIntroPic { f_minZoom = 1f, f_maxZoom = 1.1f };
			}
			story.skin = skin;
			story.go_childMenu = new[] { characterObj };

			characterMenu character = characterObj.AddComponent<characterMenu>();
			character.t_background = Tex("Background");
			character.t_header = Tex("Header");
			character.skin = skin;

			menu.go_load = LoadSaveMenu("LoadMenu", mainMenuObj, skin);

			escapeMenu credits = creditsObj.AddComponent<escapeMenu>();
			// Escaping from the credits goes back to the main menu.
			credits.e_escType = EscType.Back;
			credits.go_parent = mainMenuObj;
			credits.skin = skin;
		}
	}
}
