/*
 * Builds the race's racer prefab, the Photon network prefabs and the route tracks. Racer assembles
 * physics, controls, the horse with its animations and meshes, sensors and power-up particle
 * prefabs on one object, then turns it into an asset through Engine.MakeAsset. NetworkPrefab
 * creates an asset whose PhotonView observes a single script and registers it under "Multi/".
 * Route lays checkpoints evenly around an ellipse, links them into a ring and places the special
 * zones at fixed fractions of the checkpoint count. Box is the collider helper that Route uses for
 * every zone.
 */
using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		/// <summary>
		/// Each name becomes an Animation state on the horse, and the HorseAnim clip names set
		/// below all come from this list.
		/// </summary>
		static readonly string[] RacerClips = { "Idle1", "Idle2", "Idle3", "Idle4", "IdleDrink1", "IdleEat1", "IdleSick1", "Walk1", "WalkFun1", "WalkFun2", "Trot1", "Canter1", "Gallop1", "Amble1", "AmbleBad1", "Jump1", "Jump2", "Jump3", "Kick1", "Pull1", "PullBad1", "PullBadIdle1", "PullUp1" };
		/// <summary>
		/// Each model name is passed to Look both as the object's name and as its second argument,
		/// under HorseMesh.
		/// </summary>
		static readonly string[] HorseMeshes = { "SuperHorse_Unicornis", "SuperHorse_Pegazus", "SuperHorse_IceSteed", "SuperHorse_FireSteed", "SuperHorse_DemonSteed" };

		/// <summary>The racer that each network object (player or AI) puts on the track: its rigidbody, controls, timer, horse and chariot points.</summary>
		static GameObject Racer()
		{
			GameObject racer = new GameObject("Racer");
			racer.AddComponent<Rigidbody>();
			BoxCollider body = racer.AddComponent<BoxCollider>();
			body.center = new Vector3(0, 1, 0);
			// The box is centred 1 unit up and measures 1.5 wide, 2 tall and 4 long, so it spans z
			// from -2 to 2.
			body.size = new Vector3(1.5f, 2, 4);
			PlayerSetup setup = racer.AddComponent<PlayerSetup>();
			setup.chrController = racer.AddComponent<CharacterController>();
			racer.AddComponent<Timer>();
			setup.chrControl = racer.AddComponent<ChrController>();
			// Acceleration falls from 1 at the curve's start to 0.2 at its end. Deceleration stays
			// at 1 across the whole curve.
			setup.chrControl.accelerationCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.2f));
			setup.chrControl.deccelerationCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
			// One ChrPlayerInput instance fills both fields, and likewise one ChrAIInput below.
			setup.playerControl = setup.playerInput = racer.AddComponent<ChrPlayerInput>();
			setup.aiControl = setup.aiInput = racer.AddComponent<ChrAIInput>();
			// Both inputs start disabled, so neither drives the racer until something enables one.
			setup.playerControl.enabled = setup.aiControl.enabled = false;
			setup.playerHUD = racer.AddComponent<PlayerHUD>();
			setup.puParticle = racer.AddComponent<PowerupParticle>();
			setup.puCollector = setup.powerupCollector = racer.AddComponent<PowerUpCollector>();

			GameObject horse = Obj("Superhorse", racer);
			Animation animation = horse.AddComponent<Animation>();
			foreach (string clip in RacerClips) animation.AddState(clip, 1f);
			setup.chrControl.a_horse = animation;
			setup.horseTypeSetup = horse.AddComponent<HorseMulti>();
			Color[] colors = { new Color(1, 1, 1), new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(0, 1, 1), new Color(1, 0, 1), new Color(0, 0, 0) };
			// All five colour fields reference the same eight-colour array, so changing an element
			// through one field changes it for every horse type.
			setup.horseTypeSetup.c_unicornColors = setup.horseTypeSetup.c_pegazusColors = setup.horseTypeSetup.c_iceColors = setup.horseTypeSetup.c_fireColors = setup.horseTypeSetup.c_demonColors = colors;
			HorseAnim anim = horse.AddComponent<HorseAnim>();
			anim.s_idleAnim = "Idle1";
			anim.s_walkAnim = "Walk1";
			anim.s_runAnim = "Gallop1";
			anim.s_jumpAnim = "Jump1";
			anim.s_startAnims = new[] { "Idle2", "Kick1" };
			GameObject mesh = Obj("HorseMesh", horse);
			// The mane and tail get a null second argument to Look, unlike the five models below.
			foreach (string part in new[] { "SuperHorse_Mane", "SuperHorse_Tail" }) Look(part, null, mesh);
			foreach (string model in HorseMeshes) Look(model, model, mesh);
			setup.chrControl.tailBones = new Rigidbody[3];
			for (int i = 0; i < 3; i++)
			{
				setup.chrControl.tailBones[i] = Obj("TailBone" + (i + 1), horse).AddComponent<Rigidbody>();
				// The three tail bones are kinematic, so physics does not move them by itself.
				setup.chrControl.tailBones[i].isKinematic = true;
			}

			Obj("Collider_Body", racer).AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
			GameObject sensor = Obj("ObstacleSensor", racer);
			BoxCollider sensed = sensor.AddComponent<BoxCollider>();
			sensed.isTrigger = true;
			// The sensor trigger is centred 3 units ahead of the racer and uses the default box
			// size.
			sensed.center = new Vector3(0, 1, 3);
			sensor.AddComponent<ObstacleSensor>();
			GameObject front = Obj("FrontPoint", racer);
			// z = 2 puts this point at the front face of the 4-unit-long body collider.
			front.transform.localPosition = new Vector3(0, 0, 2);
			front.AddComponent<AlignToTerrain>();
			Obj("CameraTarget", racer).transform.localPosition = new Vector3(0, 2, 0);
			GameObject direction = Obj("Direction", racer);
			direction.transform.localPosition = Vector3.right;
			// Direction sits one unit along local x, and both inputs share this one transform.
			setup.playerInput.tr_myDirection = setup.aiInput.tr_myDirection = direction.transform;
			setup.playerName = Obj("PlayerName", racer).AddComponent<MultiPlayerName>();
			setup.playerName.gameObject.AddComponent<TextMesh>();
			setup.go_myIndicator = Obj("MyIndicator", racer, false);
			setup.go_opponentIndicator = Obj("OpponentIndicator", racer, false);

			setup.puParticle.go_particlePrefabs = new GameObject[6];
			// Types 2 to 7 fill the six slots at index type - 2: type 2 goes to slot 0 and type 7
			// to slot 5. Each emitter is named after the PowerupType value; a value with no enum
			// name prints as its number.
			for (int type = 2; type <= 7; type++)
			{
				GameObject particle = Emitter(((PowerupType)type).ToString(), null);
				// Only the Horseshoe effect gets an extra speedupFX emitter, nested under a
				// mover_smallSine child.
				if (type == (int)PowerupType.Horseshoe) Emitter("speedupFX", Obj("mover_smallSine", particle));
				setup.puParticle.go_particlePrefabs[type - 2] = Engine.MakeAsset(particle);
			}
			// The racer becomes an asset last, after its particle prefabs are assigned.
			return Engine.MakeAsset(racer);
		}

		/// <summary>A network prefab: its PhotonView observes its script.</summary>
		static GameObject NetworkPrefab<T>(string name) where T : MonoBehaviour
		{
			GameObject go = Engine.MakeAsset(new GameObject(name));
			// The PhotonView's observed component is the T script added on this same line.
			go.AddComponent<PhotonView>().observed = go.AddComponent<T>();
			Engine.Prefabs["Multi/" + name] = go;
			return go;
		}

		/// <summary>A route: the ground, a ring of checkpoints (the finish line first) with seven AI waypoints each across the track, a slowing patch, a jump trigger, an obstacle to evade and the power-ups.</summary>
		static GameObject Route(string name, GameObject parent, float radiusX, float radiusZ, int checkpoints)
		{
			GameObject route = Obj(name, parent);
			route.AddComponent<Track>();
			// The ground is 500 by 500, with its top face at y = 0 because it is centred half a
			// unit down.
			Box("Ground", route, new Vector3(0, -0.5f, 0), new Vector3(500, 1, 500), false).tag = "NormalSurface";
			Checkpoint first = null, last = null;
			for (int i = 0; i < checkpoints; i++)
			{
				// Angles are spaced evenly. Checkpoint 0 sits at (-radiusX, 0, 0). On Route1, the
				// 16 checkpoints step by π/8, so i = 4 lands at (0, 0, 80).
				float a = i * 2f * Mathf.PI / checkpoints;
				Vector3 at = new Vector3(-radiusX * Mathf.Cos(a), 0, radiusZ * Mathf.Sin(a));
				// This is the ellipse's normal in the ground plane; its dot product with the
				// tangent (radiusX sin a, 0, radiusZ cos a) is zero. Normalising it keeps the
				// waypoint spacing in world units.
				Vector3 across = new Vector3(radiusZ * Mathf.Cos(a), 0, -radiusX * Mathf.Sin(a)).normalized;
				Checkpoint cp = Box("Checkpoint" + i.ToString("00"), route, at + Vector3.up * 2, new Vector3(16, 4, 16), true).AddComponent<Checkpoint>();
				// Only checkpoint 0 is the finish line, and it is the first in the ring.
				cp.isFinishLine = i == 0;
				cp.tr_aiWaypoints = new Transform[7];
				for (int w = 0; w < 7; w++)
				{
					cp.tr_aiWaypoints[w] = Obj("Waypoint" + w, route).transform;
					// Offsets run from -4.5 to +4.5 in steps of 1.5, so waypoint 3 sits at the
					// checkpoint's ground point.
					cp.tr_aiWaypoints[w].position = at + across * (w - 3) * 1.5f;
				}
				if (last != null) last.next = cp; else first = cp;
				last = cp;
				// The integer fractions pick checkpoints. With 16: jump trigger at 2, power-ups at
				// 4 and 12, sand at 6, obstacle at 10. With 20: jump at 2, power-ups at 5 and 15,
				// sand at 7, obstacle at 12. The sand's top face, at 0.01, sits just above the
				// ground's.
				if (i == checkpoints * 3 / 8) Box("Sand", route, at + Vector3.up * -0.49f, new Vector3(24, 1, 24), false).tag = "SlowingSurface";
				if (i == checkpoints / 8) Box("JumpTrigger", route, at + Vector3.up, new Vector3(16, 2, 16), true).tag = "AIjumpTrigger";
				if (i == checkpoints * 5 / 8) Box("Obstacle", route, at + Vector3.up, new Vector3(16, 2, 16), true).tag = "ObstacleEvade";
				// Three power-up triggers stand 4 units apart across the track at each of the two
				// chosen checkpoints.
				if (i == checkpoints / 4 || i == checkpoints * 3 / 4)
					for (int p = -1; p <= 1; p++) Box("PowerUp", route, at + across * p * 4 + Vector3.up, new Vector3(4, 2, 4), true);
			}
			// Closing the ring needs at least one checkpoint. With zero, last is null and this
			// line throws; with one, the checkpoint links to itself.
			last.next = first;
			return route;
		}

		static GameObject Box(string name, GameObject parent, Vector3 at, Vector3 size, bool trigger)
		{
			GameObject go = Obj(name, parent);
			// This sets a world position, so a box lands at the same spot whatever its parent's
			// position.
			go.transform.position = at;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = trigger;
			return go;
		}
	}
}
