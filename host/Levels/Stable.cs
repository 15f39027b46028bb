/*
 * Builds the Stable level in code: the inside building with its horse collider and item hooks, the
 * medicine cabinet, the fade, the numbered box table, the shop, breeding, social sharing, the
 * screenshot button and camera, and the ambience. One general GUISkin goes to InsideLevel and to
 * each GUI component that takes a skin. HorseSelect, shared with the Corral and Gate, adds the
 * horse path and name bar, and its returned component receives the grown-up particle.
 */
using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		/// <summary>
		/// Each hook gets a child ItemSelect; Name alone also gets a Renderer and charSheet.
		/// </summary>
		static readonly string[] Hooks = { "Blotter", "Feeder", "Bucket", "Lamp", "Sponge", "Groomer", "Heelbrush", "Manecomb", "Maneknife", "Henna", "Name", "Drug", "TrottleTrophy" };

		/// <summary>The Stable: the horse of the current box, its box and hooks, the box numbers, the shop and breeding.</summary>
		static void Stable()
		{
			GUISkin skin = Skin("GUISkinGeneral");
			InsideLevel(skin);

			GameObject inside = Obj("Inside");
			GameObject building = Obj("InsideBuilding", inside);
			// The collider sits on a Collider child of Horse inside the building, together with
			// stableColtCollider.
			Obj("Collider", Obj("Horse", building)).AddComponent<Collider>().gameObject.AddComponent<stableColtCollider>();
			Obj("Stone", building);
			foreach (string hook in Hooks)
			{
				GameObject go = Obj(hook, building);
				Obj("ItemSelect", go, false).AddComponent<itemSelectCircleTutorial>();
				if (hook == "Name")
				{
					go.AddComponent<Renderer>();
					go.AddComponent<charSheet>();
				}
			}
			// This absolute path finds the Drug hook made by the loop above, so it must stay after
			// that loop.
			GameObject cabinet = Obj("Drug00", GameObject.Find("/Inside/InsideBuilding/Drug"));
			Obj("DrugItem", cabinet).AddComponent<Collider>().gameObject.AddComponent<itemCollider>();
			Obj("HorseFade").AddComponent<horseFade>().t_fade = Tex("Fade");
			GameObject table = Obj("Table");
			table.AddComponent<numberTable>();
			// The table gets twelve children, Number_1 to Number_12.
			for (int i = 1; i <= 12; i++) Obj("Number_" + i, table);
			Obj("Shop").AddComponent<shop_ios>().skin = skin;
			Obj("Breeding").AddComponent<breeding>().skin = skin;
			GameObject facebook = Obj("Facebook");
			facebook.AddComponent<FacebookHandler>();
			facebook.AddComponent<SocialHandler>();
			GameObject screenshot = Obj("HorseScreenshot");
			Audio(screenshot, "Button");
			horseScreenshotButton button = screenshot.AddComponent<horseScreenshotButton>();
			button.gs_skin = skin;
			button.t_facebook = Tex("FacebookButton");
			HorseScreenshot picture = screenshot.AddComponent<HorseScreenshot>();
			picture.gs_skin = skin;
			picture.cam_facebook = Obj("FacebookCamera", null, false).AddComponent<Camera>();
			picture.cam_facebook.gameObject.AddComponent<ScreenOverlay>();
			GameObject ambience = Obj("StableAmbience");
			ambience.tag = "SoundFX";
			Audio(ambience, "StableAmbience", true);
			ambience.AddComponent<soundVolumeSet>();

			horseSelect select = HorseSelect(skin);
			select.go_grownupParticle = Obj("GrownUpParticle");
			// The Stars emitter is a child of GrownUpParticle and plays for f_playingTime 2.
			Obj("Stars", select.go_grownupParticle).AddComponent<ParticleEmitter>().gameObject.AddComponent<horseGrownUpParticle>().f_playingTime = 2f;
		}

		/// <summary>The horse of the current box on its path, and the bar with its name, arrows, mood and relax.</summary>
		static horseSelect HorseSelect(GUISkin skin)
		{
			// The three roots lie on the x axis at -6, 0 and 6.
			Obj("HorseRootStart").transform.position = new Vector3(-6, 0, 0);
			Obj("HorseRootCenter").transform.position = Vector3.zero;
			Obj("HorseRootEnd").transform.position = new Vector3(6, 0, 0);
			horseSelect select = Obj("HorseSelect").AddComponent<horseSelect>();
			select.skin = skin;
			select.t_nameBar = Tex("NameBar");
			select.t_nameBox = Tex("NameBox");
			select.t_goldBar = Tex("GoldBar");
			select.t_orangeBar = Tex("OrangeBar");
			select.t_cyanBar = Tex("CyanBar");
			return select;
		}
	}
}
