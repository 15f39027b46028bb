/*
 * Creates the stable's horse, item and particle prefabs and files them under their Resources paths
 * in Engine.Prefabs. HorsePrefabs adds the grown horse, then goes through items.txt: each Colt
 * line gives a colt prefab, and each other line gives an item prefab the first time its name
 * appears. Four particle effects come last. HorseModel gives every horse the same clips, a mesh, a
 * neck, a chest effector and clickable bones. A grown horse also gets the superhorse meshes, mane,
 * tail, horn and wings. ItemModel picks an item's scripts by its kind.
 */
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		/// <summary>
		/// Every horse's Animation gets all of these. Clips starting with Care or Walk are added
		/// with 2, the others with 3.
		/// </summary>
		static readonly string[] HorseClips = { "Idle1", "Idle2", "Idle3", "Idle4", "IdleEat1", "IdleDrink1", "IdleGround1", "IdleGround2", "IdleGround3", "IdleGetUp1",
			"IdleSick1", "Kick1", "PullUp1", "Walk1", "WalkFun1", "WalkFun2", "Canter1", "Jump1", "Jump2", "Jump3", "Amble1", "AmbleBad1", "Gallop1", "Trot1", "Pull1",
			"PullBad1", "PullBadIdle1", "CareHead", "CareBody", "CareLFLeg", "CareLBLeg", "CareRFLeg", "CareRBLeg",
			"HeadPose1", "HeadPose2", "HeadPose3", "HeadPose4", "HeadPose5", "HeadPose6", "HeadPose7", "HeadPose8", "HeadPose9" };
		/// <summary>
		/// Each bone gets a collider and horseClick; the four ending in FootBone2 also get
		/// itemInfo.
		/// </summary>
		static readonly string[] Bones = { "SpineRoot", "Chest", "Neck2", "Head", "LFootBone2", "RFootBone2", "BLFootBone2", "BRFootBone2" };
		static readonly string[] Superhorses = { "SuperHorse_Unicornis", "SuperHorse_Pegazus", "SuperHorse_IceSteed", "SuperHorse_FireSteed", "SuperHorse_DemonSteed" };
		/// <summary>
		/// Items of these kinds get the item script; other kinds get itemCollider.
		/// </summary>
		static readonly string[] Tools = { "Sponge", "Groomer", "Heelbrush", "Manecomb", "Maneknife" };

		/// <summary>The prefabs of the Stable: the grown horse and the colts, their particles, and the items that hang on the hooks.</summary>
		static void HorsePrefabs()
		{
			Engine.Prefabs["Horses/Superhorse_iOS"] = Engine.MakeAsset(HorseModel("Superhorse_iOS", true));
			foreach (string line in File.ReadAllLines(Path.Combine(Application.dataPath, "items.txt")))
			{
				// Field 0 is the kind and field 3 is the name, so each line needs at least four
				// comma-separated fields.
				string[] f = line.Split(',');
				// A colt line "Colt,…,…,Brown" would give Horses/Brown_ios. Other kinds need a
				// non-empty name, and only the first line for a name makes its prefab:
				// "Sponge,…,…,SpongeA" gives Items/SpongeA with a SpongeItem child.
				if (f[0] == "Colt") Engine.Prefabs["Horses/" + f[3] + "_ios"] = Engine.MakeAsset(HorseModel(f[3] + "_ios", false));
				else if (f[3] != string.Empty && !Engine.Prefabs.ContainsKey("Items/" + f[3])) Engine.Prefabs["Items/" + f[3]] = Engine.MakeAsset(ItemModel(f[3], f[0]));
			}
			Engine.Prefabs["ParticleFX/HorseCareingFX"] = Engine.MakeAsset(Particles("HorseCareingFX"));
			Engine.Prefabs["ParticleFX/HorseHealingFX"] = Engine.MakeAsset(Particles("HorseHealingFX"));
			Engine.Prefabs["ParticleFX/ArrowGoodFX"] = Engine.MakeAsset(Particles("ArrowGoodFX"));
			Engine.Prefabs["ParticleFX/ArrowBadFX"] = Engine.MakeAsset(Particles("ArrowBadFX"));
		}

		static GameObject Particles(string name)
		{
			// The effect is an empty parent with one emitter child, named after it plus "Emitter".
			GameObject go = Obj(name);
			Emitter(name + "Emitter", go);
			return go;
		}

		/// <summary>A horse: its animation clips, its mesh (the five superhorses, mane and tail for a grown one), the neck, the bones that take the mouse, horn and wings.</summary>
		static GameObject HorseModel(string name, bool grown)
		{
			GameObject go = Obj(name);
			Animation animation = go.AddComponent<Animation>();
			foreach (string clip in HorseClips) animation.AddState(clip, clip.StartsWith("Care") || clip.StartsWith("Walk") ? 2f : 3f);
			GameObject mesh = Obj("HorseMesh", go);
			mesh.AddComponent<Renderer>().materials = new[] { new Material { name = "HorseFur" } };
			if (grown)
				foreach (string part in Superhorses.Concat(new[] { "SuperHorse_Mane", "SuperHorse_Tail" })) Obj(part, mesh).AddComponent<Renderer>();
			Obj("Neck", go);
			Obj("ChestEffector", go);
			GameObject skeleton = Obj("Bones", go);
			foreach (string bone in Bones)
			{
				GameObject part = Obj(bone, skeleton);
				part.AddComponent<Collider>();
				part.AddComponent<horseClick>();
				if (bone.EndsWith("FootBone2")) part.AddComponent<itemInfo>();
			}
			if (grown)
			{
				prefab horn = Obj("Horn", go).AddComponent<prefab>();
				horn.s_prefabID = e_prefabID.F;
				// The horn and the wings each hold one prefab and are not shown on play.
				horn.b_showOnPlay = false;
				horn.go_prefabs = new[] { Engine.MakeAsset(Obj("UnicornHorn")) };
				prefab wings = Obj("Wings", go).AddComponent<prefab>();
				wings.s_prefabID = e_prefabID.E;
				wings.b_showOnPlay = false;
				GameObject wing = Obj("PegasusWings");
				Animation flap = wing.AddComponent<Animation>();
				// The wings have their own six clips, which match horse clips of the same names.
				foreach (string clip in new[] { "Canter1", "Jump1", "Walk1", "Idle1", "Idle2", "Idle3" }) flap.AddState(clip, 1f);
				wing.AddComponent<pegazusWing>();
				wings.go_prefabs = new[] { Engine.MakeAsset(wing) };
			}
			horse h = go.AddComponent<horse>();
			// Each horse gets its own new ItemDropFX asset.
			h.go_itemDropParticlePrefab = Engine.MakeAsset(Particles("ItemDropFX"));
			return go;
		}

		/// <summary>An item that hangs on its hook: a tool to pick up, or a thing that takes a click (feeder, blotter, lamp ...).</summary>
		static GameObject ItemModel(string name, string kind)
		{
			GameObject go = Obj(name);
			GameObject shown = Obj(kind + "Item", go);
			shown.AddComponent<Renderer>();
			shown.AddComponent<Collider>();
			// A trophy gets only its tooltip and returns early, without stableItem, itemInfo or
			// itemFocusChanged.
			if (kind == "Trophy") { shown.AddComponent<trophyTooltip>(); return go; }
			if (Tools.Contains(kind)) shown.AddComponent<item>(); else shown.AddComponent<itemCollider>();
			shown.AddComponent<stableItem>();
			shown.AddComponent<itemInfo>();
			shown.AddComponent<itemFocusChanged>();
			return go;
		}
	}
}
