/*
 * Builds the Corral, the Gate, the training scene and the training prefabs. Corral and Gate each
 * share a story object with their clickable places. Training creates a rhythm root and a training
 * root, links them both ways, fills the per-type, per-level animation fields by reflection, and
 * builds the pull track and rhythm arrows. TrainingPrefabs registers grounds, obstacle blocks, end
 * blocks and sleds in Engine.Prefabs, with Block laying out the marks inside each obstacle block.
 */
using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		static readonly string[] Keys = { "Up", "Down", "Left", "Right" };
		/// <summary>
		/// Block index b takes Keys[b % 4] and Keys[(b + 1) % 4]: A gives Up and Down, D gives
		/// Right and Up, and E wraps around to Up and Down again.
		/// </summary>
		static readonly string[] Blocks = { "A", "B", "C", "D", "E" };

		/// <summary>The Corral: the story of the trainings, the four training places, the horse on its path.</summary>
		static void Corral()
		{
			GUISkin skin = Skin("GUISkinGeneral");
			InsideLevel(skin);
			// Corral ignores the returned horseSelect, so it gets no grown-up particle.
			HorseSelect(skin);
			GameObject storyObj = Obj("Story");
			story trainings = storyObj.AddComponent<story>();
			trainings.skin = skin;
			foreach (string type in new[] { "TrainingA", "TrainingB", "TrainingC", "TrainingD" })
			{
				GameObject place = Obj(type);
				place.AddComponent<Collider>();
				// Each training place has a Collider and a questDerbySelect pointing at the shared
				// story.
				place.AddComponent<questDerbySelect>().go_story = storyObj;
			}
		}

		/// <summary>The Gate: the story of the derbies and quests, the derby, the quest and the multiplayer derby to click, the horse on its path.</summary>
		static void Gate()
		{
			GUISkin skin = Skin("GUISkinGeneral");
			InsideLevel(skin);
			HorseSelect(skin);
			GameObject storyObj = Obj("Story");
			story derbies = storyObj.AddComponent<story>();
			derbies.skin = skin;
			derbies.t_horizontalBar = Tex("HorizontalBar");
			derbies.t_horseIcon = Tex("HorseIcon");
			derbies.t_place1Icon = derbies.t_place2Icon = derbies.t_place3Icon = derbies.t_place4Icon = derbies.t_place5Icon = Tex("Place");
			// All ten place icons use the same Place texture.
			derbies.t_place6Icon = derbies.t_place7Icon = derbies.t_place8Icon = derbies.t_place9Icon = derbies.t_place10Icon = Tex("Place");
			derbies.go_derbySound = Obj("DerbySound", null, false);
			Audio(derbies.go_derbySound, "Derby", true);
			foreach (string place in new[] { "Derby", "Quest", "DerbyMulti" })
			{
				GameObject go = Obj(place);
				go.AddComponent<Collider>();
				go.AddComponent<questDerbySelect>().go_story = storyObj;
				// Only DerbyMulti gets gateNotice.
				if (place == "DerbyMulti") go.AddComponent<gateNotice>();
			}
		}

		/// <summary>A training: the track with the horse's place, the pull that runs along it, the rhythm row for C and D, and the result window.</summary>
		static void Training()
		{
			GUISkin skin = Skin("GUISkinGeneral");
			GameObject camera = Obj("Main Camera");
			// The MainCamera tag is what lets Camera.main find this camera.
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			// Rhythm is created before the training component so go_rhythm can be set, and it gets
			// its rhythm component after trainingObj exists.
			GameObject rhythmObj = Obj("Rhythm", null, false);
			GameObject trainingObj = Obj("Training");
			Audio(trainingObj, "Finish");
			training t = trainingObj.AddComponent<training>();
			t.skin = skin;
			t.go_rhythm = rhythmObj;
			t.t_windowIcon = Tex("TrainingIcon");
			t.t_horizontalBar = Tex("HorizontalBar");
			t.t_getReady = Tex("GetReady");
			t.t_finish = Tex("Finish");
			// The five key-result textures share one KeyResult texture.
			t.t_early = t.t_good = t.t_perfect = t.t_late = t.t_boo = Tex("KeyResult");
			t.ac_good = new AudioClip { name = "Good" };
			t.ac_bad = new AudioClip { name = "Bad" };
			t.ac_finish = new AudioClip { name = "Finish" };
			GameObject result = Obj("ButtonResult");
			result.AddComponent<buttonResult>().skin = skin;
			t.pf_buttonResult = Engine.MakeAsset(result);
			foreach (string type in new[] { "A", "B", "C", "D" })
				for (int level = 1; level <= 5; level++)
				{
					// Steps are separated by ';' and Split turns them into an array. Type A gives
					// the two steps Trot1,3,0.3 and Gallop1,5,0.3; C and D give one step each.
					string steps = type == "A" ? "Trot1,3,0.3;Gallop1,5,0.3" : type == "B" ? "Trot1,3,0.3;Canter1,4,0.3" : type == "C" ? "Pull1,2,0.3" : "Trot1,3,0.3";
					// The field name is built from its parts, so type C at level 3 gives
					// s_trainingC03Anim. GetField finds only public fields. A missing field
					// returns null, and SetValue then throws NullReferenceException.
					typeof(training).GetField("s_training" + type + "0" + level + "Anim").SetValue(t, steps.Split(';'));
					if (type == "A" || type == "B")
					{
						// The boxed ints 6 and 7 need int fields; a field of another type makes
						// SetValue throw ArgumentException.
						typeof(training).GetField("i_training" + type + "0" + level + "MinDistance").SetValue(t, 6);
						typeof(training).GetField("i_training" + type + "0" + level + "MaxDistance").SetValue(t, 7);
					}
				}

			GameObject now = Obj("NowObject");
			foreach (string horseType in new[] { "Superhorse01", "Superhorse02", "Superhorse03", "Superhorse04", "Superhorse05" }) Obj(horseType, now);
			pull p = now.AddComponent<pull>();
			p.go_trainingA = Obj("TrackA", null, false);
			p.go_trainingB = Obj("TrackB", null, false);
			p.go_trainingC = Obj("TrackC", null, false);
			p.go_trainingD = Obj("TrackD", null, false);
			p.go_background = Look("Background");
			p.go_background.AddComponent<backgroundScroll>();
			p.f_backgroundSpeed = 0.1f;

			rhythm r = rhythmObj.AddComponent<rhythm>();
			r.go_training = trainingObj;
			r.f_buttonLength = 2f;
			r.i_comboButtonsNumber = new[] { 3, 3, 4, 4, 5 };
			// Min and max hold the same array instance, so the button distance is 1 at every
			// index, and editing one array edits both.
			r.i_buttonsMinDistance = r.i_buttonsMaxDistance = new[] { 1, 1, 1, 1, 1 };
			r.i_comboDistance = new[] { 2, 2, 2, 2, 2 };
			// The five entries rise by 0.5, from 4 to 6.
			r.f_buttonSpeed = new[] { 4f, 4.5f, 5f, 5.5f, 6f };
			r.i_comboNumbers = new[] { 4, 5, 6, 7, 8 };
			r.s_baseAnimsC = Repeat("Pull1,2,0.3");
			r.s_baseAnimsD = Repeat("Trot1,3,0.3");
			r.s_wrongAnimC = "PullBad1,1,0.3";
			r.s_wrongAnimD = "AmbleBad1,1,0.3";
			r.s_comboAnimsC1 = r.s_comboAnimsC2 = r.s_comboAnimsC3 = r.s_comboAnimsC4 = r.s_comboAnimsC5 = new[] { "Pull1,3,0.3" };
			r.s_comboAnimsD1 = r.s_comboAnimsD2 = r.s_comboAnimsD3 = r.s_comboAnimsD4 = r.s_comboAnimsD5 = new[] { "Canter1,4,0.3" };
			r.go_upArrow = RhythmArrow("up");
			r.go_downArrow = RhythmArrow("down");
			r.go_leftArrow = RhythmArrow("left");
			r.go_rightArrow = RhythmArrow("right");
			r.go_nullArrow = RhythmArrow(string.Empty);
		}

		/// <summary>
		/// Returns five copies of the step, one for each entry in the rhythm's base animation
		/// lists.
		/// </summary>
		static string[] Repeat(string step) { return new[] { step, step, step, step, step }; }

		static GameObject RhythmArrow(string key)
		{
			// An empty key names the prefab RhythmGap, which becomes go_nullArrow.
			GameObject go = Obj(key == string.Empty ? "RhythmGap" : "RhythmArrow" + key);
			go.AddComponent<Renderer>();
			go.AddComponent<rhythmButton>().s_key = key;
			return Engine.MakeAsset(go);
		}

		/// <summary>The prefabs of the trainings: the grounds, the blocks of each level (two keys each, with their marks and pickups), the end blocks and the sleds.</summary>
		static void TrainingPrefabs()
		{
			foreach (string type in new[] { "A", "B" })
			{
				// The registry key adds "_iOS" to the ground name given to Look. Only types A and
				// B get grounds and blocks.
				for (int i = 1; i <= 4; i++) Engine.Prefabs["Training/Training" + type + "Ground0" + i + "_iOS"] = Engine.MakeAsset(Look("Training" + type + "Ground0" + i));
				for (int level = 1; level <= 5; level++)
					for (int b = 0; b < Blocks.Length; b++)
						Engine.Prefabs["Training/Training" + type + "0" + level + Blocks[b] + "_iOS"] = Engine.MakeAsset(Block("Training" + type + "0" + level + Blocks[b] + "_iOS", Keys[b % 4], Keys[(b + 1) % 4], b));
			}
			foreach (string type in new[] { "A", "B", "C", "D" })
			{
				GameObject end = Obj("TrainingEnd" + type);
				// Each end block's single AnimTick is marked last.
				Obj("AnimTick", end).AddComponent<animTick>().b_last = true;
				Engine.Prefabs["Training/TrainingEnd" + type] = Engine.MakeAsset(end);
			}
			for (int level = 1; level <= 5; level++)
			{
				// Each of the five levels gets its own sled, with a hinge on Ham_bone and snow and
				// sand dust emitters.
				GameObject sled = Obj("TrainingCSled" + level);
				Obj("Ham_bone", sled).AddComponent<HingeJoint>();
				GameObject snow = Obj("SledParticles", sled);
				snow.AddComponent<sledParticle>();
				Obj("SnowDust", snow).AddComponent<ParticleEmitter>();
				Obj("SandDust", snow).AddComponent<ParticleEmitter>();
				Engine.Prefabs["Training/TrainingCSled" + level] = Engine.MakeAsset(sled);
			}
		}

		/// <summary>An obstacle block: two keys, each a group with its start and end marks and its icon, the block's end mark, and now and then a pickup.</summary>
		static GameObject Block(string name, string first, string second, int kind)
		{
			// Inside a block, the first key spans z 0 to 4 and the second z 6 to 10, with the
			// pickup at 11 and the block's AnimTick at 12.
			GameObject go = Obj(name);
			for (int k = 0; k < 2; k++)
			{
				GameObject group = Obj(k == 0 ? first : second, go);
				group.transform.localPosition = new Vector3(0, 0, 6 * k);
				GameObject start = Obj("Start", group);
				start.transform.localPosition = Vector3.zero;
				start.AddComponent<keyTick>();
				GameObject icon = Obj("Icon", group);
				icon.transform.localPosition = new Vector3(0, 0, 2);
				Obj("Arrow", icon).AddComponent<Renderer>();
				icon.AddComponent<iconTick>();
				GameObject end = Obj("End", group);
				end.transform.localPosition = new Vector3(0, 0, 4);
				// Only the second key's End mark is last.
				end.AddComponent<keyTick>().b_last = k == 1;
			}
			GameObject tick = Obj("AnimTick", go);
			tick.transform.localPosition = new Vector3(0, 0, 12);
			tick.AddComponent<animTick>().b_last = true;
			go.AddComponent<block>().s_wrongAnim = "PullBad1,2,0.3";
			// kind is the block index: B gets Coins, D Herb and E Metal, and blocks A and C get no
			// pickup.
			if (kind == 1 || kind == 3 || kind == 4)
			{
				GameObject pickup = Obj(kind == 1 ? "Coins" : kind == 3 ? "Herb" : "Metal", go);
				pickup.transform.localPosition = new Vector3(0, 0, 11);
				collectible c = pickup.AddComponent<collectible>();
				// The item names for herb and metal differ from their object names, while Coins
				// uses the same name for both.
				c.s_item = kind == 1 ? "Coins" : kind == 3 ? "Herb03_icon_off" : "Metal03_icon_off";
				c.i_amount = 20;
			}
			return go;
		}
	}
}
