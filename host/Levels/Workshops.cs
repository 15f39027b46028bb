/*
 * Builds the Granary or the Blacksmith in code. Workshop picks the mortar or the anvil as the
 * maker and hands that one object to both the shop and the arrow game, so both scripts work on the
 * same object. It then sets up the book stone and the recipe book. Mortar and Anvil each hang
 * particle emitters and a selection object under their object, and the anvil also builds a
 * horseshoe that is linked to it both ways. Mixing fills the arrow game's fields, storing what
 * Engine.MakeAsset returns for each arrow and for the result button.
 */
using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		/// <summary>The Granary with its mortar, or the Blacksmith with its anvil and horseshoe: the shop of herbs or metals, the arrow game, the recipe book, and the horse.</summary>
		static void Workshop(bool granary)
		{
			GUISkin skin = Skin("GUISkinGeneral");
			GameObject camera = InsideLevel(skin);
			camera.AddComponent<BlurEffect>().enabled = false;
			HorseSelect(skin);
			// The shop gets this maker here, and Mixing gets it next, so the shop and the arrow
			// game share one mortar or anvil.
			GameObject maker = granary ? Mortar() : Anvil();
			shop2 shop = Obj("Shop").AddComponent<shop2>();
			shop.skin = skin;
			shop.go_manufacturer = maker;
			Mixing(maker, skin);

			GameObject stone = Obj(granary ? "BookStone" : "SmithStone");
			Animation stoneAnimation = stone.AddComponent<Animation>();
			// The clip names follow the level: with granary true the stone gets GranaryBookOpen
			// and GranaryBookClose, otherwise the two Smith clips, each one second long.
			foreach (string clip in granary ? new[] { "GranaryBookOpen", "GranaryBookClose" } : new[] { "SmithBookOpen", "SmithBookClose" }) stoneAnimation.AddState(clip, 1f);
			GameObject bookObj = Obj("Book", stone);
			bookObj.AddComponent<Collider>();
			Animation bookAnimation = bookObj.AddComponent<Animation>();
			bookAnimation.AddState("Open", 1f);
			bookAnimation.AddState("Close", 1f);
			book recipes = bookObj.AddComponent<book>();
			// The book keeps the level's camera, the same object that got the disabled blur above.
			recipes.go_camera = camera;
			recipes.skin = skin;
			recipes.t_unknownIcon = Tex("Unknown_icon");
			recipes.t_horizontalBar = Tex("HorizontalBar");
		}

		static GameObject Emitter(string name, GameObject parent)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<ParticleEmitter>();
			return go;
		}

		static GameObject Selection(string name, GameObject parent)
		{
			GameObject go = Obj(name, parent, false);
			go.AddComponent<Renderer>();
			go.AddComponent<itemSelectCircleTutorial>();
			return go;
		}

		static GameObject Mortar()
		{
			// The mortar is built inside Mortar00, which is inside Workbench, so its emitters and
			// select object end up one level below it.
			GameObject go = Obj("Mortar", Obj("Mortar00", Obj("Workbench")));
			go.AddComponent<Renderer>();
			go.AddComponent<Collider>();
			Animation animation = go.AddComponent<Animation>();
			// Both mortar clips are given two seconds, twice the length of the book clips.
			animation.AddState("Mixing", 2f);
			animation.AddState("Idle", 2f);
			go.AddComponent<itemCollider>();
			go.AddComponent<itemInfo>();
			go.AddComponent<itemFocusChanged>();
			mortar m = go.AddComponent<mortar>();
			m.go_particleGood = Emitter("GoodParticle", go);
			// Only the good emitter gets an Audio call; the wrong and item emitters get none.
			Audio(m.go_particleGood, "Good");
			m.go_particleWrong = Emitter("WrongParticle", go);
			m.go_particleItem = Emitter("ItemParticle", go);
			m.go_itemSelect = Selection("MortarSelect", go);
			return go;
		}

		static GameObject Anvil()
		{
			GameObject go = Obj("Anvil");
			go.AddComponent<Renderer>();
			go.AddComponent<BoxCollider>();
			go.AddComponent<itemInfo>();
			go.AddComponent<itemFocusChanged>();
			anvil a = go.AddComponent<anvil>();
			a.go_wrongParticle = Emitter("WrongParticle", go);
			a.go_goodParticle = Emitter("GoodParticle", go);
			Audio(a.go_goodParticle, "Good");

			// The horseshoe and its particle emitter are made without a parent, not under the
			// anvil, so they reach the anvil only through the two links set at the end.
			GameObject shoe = Obj("HorseShoe", null, false);
			shoe.AddComponent<Renderer>();
			shoe.AddComponent<Collider>();
			Obj("ShoeMesh", shoe).AddComponent<Renderer>();
			// The selection object is made as the horseshoe's child and is stored on its
			// itemSelectCircle.
			shoe.AddComponent<itemSelectCircle>().go_select = Selection("HorseShoeSelect", shoe);
			shoe.AddComponent<itemInfo>();
			shoe.AddComponent<itemFocusChanged>();
			horseShoe h = shoe.AddComponent<horseShoe>();
			h.go_particle = Emitter("ShoeParticle", null);
			h.go_anvil = go;
			a.go_horseShoe = shoe;
			return go;
		}

		/// <summary>The arrow game: arrows that fall from the start locator past the two marks, a key for each, and the result window.</summary>
		static void Mixing(GameObject maker, GUISkin skin)
		{
			GameObject go = Obj("Mixing");
			Audio(go, "Good");
			mixing m = go.AddComponent<mixing>();
			m.go_leftArrow = Arrow("MixArrowLeft");
			m.go_rightArrow = Arrow("MixArrowRight");
			m.go_upArrow = Arrow("MixArrowUp");
			m.go_downArrow = Arrow("MixArrowDown");
			m.go_arrowStartLocator = Obj("ArrowStart");
			// Arrows start at y 2 and the fire end sits at y -1, three units lower; the fire start
			// locator is not positioned here.
			m.go_arrowStartLocator.transform.position = new Vector3(0, 2, 0);
			m.go_arrowFireStartLocator = Obj("ArrowFireStart");
			m.go_arrowFireEndLocator = Obj("ArrowFireEnd");
			m.go_arrowFireEndLocator.transform.position = new Vector3(0, -1, 0);
			// Both arrays hold five entries and rise together, from 4 arrows at speed 0.5 to 8
			// arrows at 0.9.
			m.i_arrowNumber = new[] { 4, 5, 6, 7, 8 };
			m.f_arrowSpeed = new[] { 0.5f, 0.6f, 0.7f, 0.8f, 0.9f };
			m.f_arrowScale = 1f;
			m.go_manufacturer = maker;
			GameObject result = Obj("ButtonResult");
			result.AddComponent<buttonResult>().skin = skin;
			// The result button gets its skin before MakeAsset is called, so the stored result
			// already carries it.
			m.pf_buttonResult = Engine.MakeAsset(result);
			m.skin = skin;
			m.t_early = Tex("Early");
			m.t_good = Tex("Good");
			m.t_perfect = Tex("Perfect");
			m.t_late = Tex("Late");
			m.t_boo = Tex("Boo");
			m.t_windowIcon = Tex("MixingIcon");
			m.t_horizontalBar = Tex("HorizontalBar");
			m.t_getRady = Tex("GetReady");
			// Both clips are new AudioClip objects that carry only a name.
			m.ac_good = new AudioClip { name = "ArrowGood" };
			m.ac_bad = new AudioClip { name = "ArrowBad" };
		}

		static GameObject Arrow(string name)
		{
			GameObject go = Obj(name);
			Obj("Arrow", go).AddComponent<Renderer>();
			go.AddComponent<mixingArrow>();
			// The caller gets MakeAsset's result, not go itself.
			return Engine.MakeAsset(go);
		}
	}
}
