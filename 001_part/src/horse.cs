/*
 * Drives one horse or colt model in a scene: it sets up its animation layers and clip events,
 * picks idle and care animations, and reacts to touches, item drags and shop purchases. State
 * comes from the comma-separated record in profile.horsesProperties at the current boxIdx, which
 * is re-split on demand; field 0 is the type ("Horse" or "Colt"), and a non-empty field 8 switches
 * the horse to sick behaviour. Play2 is the animation loop: it takes a name queued by SetNextAnim,
 * or one chosen by SelectAnim, and re-invokes itself after each clip while idling is on. Care
 * calls (SetCareingAnim, HorseItemDrag, SetLegID) change what SelectAnim returns and write relax
 * and mood values back into the shared record.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class horse : MonoBehaviour
{
	private GameObject prof;

	private profile properties;

	private UnityScript.Lang.Array s_horseProperties = new UnityScript.Lang.Array();

	private GameObject go_mesh;

	/// <summary>
	/// Indexed by the slot SelectAnim draws from i_animChance, so for a grown horse the six weights
	/// must line up with these six names.
	/// </summary>
	private string[] s_idles = new string[]
	{
		"Idle1",
		"Idle2",
		"Idle3",
		"Idle4",
		"IdleEat1",
		"IdleDrink1"
	};

	/// <summary>
	/// Used only for a colt that is lying down; its three names match the three colt weights set in
	/// Start.
	/// </summary>
	private string[] s_groundIdles = new string[]
	{
		"IdleGround1",
		"IdleGround2",
		"IdleGround3"
	};

	/// <summary>
	/// Percentage weights that add up to 100 and are walked in order by SelectAnim; a zero weight
	/// means that slot is never drawn at random.
	/// </summary>
	private int[] i_animChance;

	private bool b_coltDown;

	private bool b_coltStand;

	private string s_animation;

	private string s_animationOld;

	private string s_animationNext = string.Empty;

	private bool b_idle = true;

	private int i_headPoseIdx;

	public float f_value;

	private float f_deltaTime;

	private bool b_shopActive;

	private float f_crossFadeTime;

	private AnimationState headPose1;

	private Transform t_neck;

	private GameObject go_careingParticle;

	public GameObject go_itemDropParticlePrefab;

	private GameObject go_camera;

	private GameObject go_healingParticle;

	private bool b_healing;

	private int i_careingAnimID;

	private bool b_badCareing;

	private bool b_headPositioned;

	private bool b_idleSick;

	private int i_legId;

	private int i_oldLegId;

	private bool b_nextLegCareing = true;

	private UnityScript.Lang.Array i_legCareingOrder = new UnityScript.Lang.Array();

	private GameObject go_horseSelect;

	public void Start()
	{
		if (!Application.loadedLevelName.Contains("Training"))
		{
			// Hides the model 100 units below its place; SetHorseMaterial raises it by the same
			// amount once meshes and materials are set, so the two moves must stay paired.
			base.transform.Translate(new Vector3(0f, -100f, 0f));
		}
		this.prof = GameObject.Find("profile");
		if (this.prof != null)
		{
			this.properties = (profile)this.prof.GetComponent(typeof(profile));
		}
		this.go_horseSelect = GameObject.Find("HorseSelect");
		this.go_mesh = GameObject.Find("HorseMesh");
		this.b_idle = !profile.currentBuilding.StartsWith("Training");
		this.f_crossFadeTime = 0.01f;
		this.t_neck = GameObject.Find("Neck").transform;
		base.animation.wrapMode = WrapMode.Loop;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(base.animation);
		while (enumerator.MoveNext())
		{
			AnimationState animationState = (AnimationState)RuntimeServices.Coerce(enumerator.Current, typeof(AnimationState));
			// Body clips play on layer 1, while HeadPose clips go on layer 100 and are limited to
			// the neck, so a head pose overrides only the neck on top of whatever the body plays.
			if (!animationState.name.StartsWith("HeadPose"))
			{
				animationState.layer = 1;
			}
			if (animationState.name.StartsWith("HeadPose"))
			{
				animationState.layer = 100;
				animationState.AddMixingTransform(this.t_neck);
			}
		}
		// ClampForever keeps the kick on its last frame instead of looping, until Play2 fades to
		// the next clip.
		base.animation["Kick1"].wrapMode = WrapMode.ClampForever;
		if (profile.horsesProperties[this.properties.boxIdx] != string.Empty)
		{
			this.s_horseProperties = (UnityScript.Lang.Array)profile.horsesProperties[this.properties.boxIdx].Split(new char[]
			{
				","[0]
			});
			// AddEvent changes the shared clip, so a static flag on profile lets the sound events
			// be added only once; adding them again on a later Start would fire each sound twice.
			if (!profile.b_horseAnimationsSetUp && RuntimeServices.EqualityOperator(this.s_horseProperties[0], "Horse"))
			{
				profile.b_horseAnimationsSetUp = true;
				AnimationEvent animationEvent = new AnimationEvent();
				animationEvent.time = 0.5f;
				animationEvent.functionName = "KickSound";
				base.animation["Kick1"].clip.AddEvent(animationEvent);
				if (RuntimeServices.EqualityOperator(this.s_horseProperties[0], "Horse"))
				{
					AnimationEvent animationEvent2 = new AnimationEvent();
					animationEvent2.time = 0.5f;
					animationEvent2.functionName = "DrinkSound";
					base.animation["IdleDrink1"].clip.AddEvent(animationEvent2);
					AnimationEvent animationEvent3 = new AnimationEvent();
					animationEvent3.time = 0.5f;
					animationEvent3.functionName = "EatSound";
					base.animation["IdleEat1"].clip.AddEvent(animationEvent3);
					AnimationEvent animationEvent4 = new AnimationEvent();
					animationEvent4.time = 0.15f;
					animationEvent4.functionName = "UpSound";
					base.animation["PullUp1"].clip.AddEvent(animationEvent4);
					AnimationEvent animationEvent5 = new AnimationEvent();
					animationEvent5.time = 0.5f;
					animationEvent5.functionName = "IdleSound";
					base.animation["Idle2"].clip.AddEvent(animationEvent5);
					AnimationEvent animationEvent6 = new AnimationEvent();
					animationEvent6.time = 0.5f;
					animationEvent6.functionName = "IdleSound";
					base.animation["Idle3"].clip.AddEvent(animationEvent6);
					AnimationEvent animationEvent7 = new AnimationEvent();
					animationEvent7.time = 0.5f;
					animationEvent7.functionName = "IdleSound";
					base.animation["Idle4"].clip.AddEvent(animationEvent7);
				}
			}
			// Wing events are added only for the Superhorse02 horse type, and only once, under
			// their own static flag; each event calls a method below that broadcasts the matching
			// wing clip name.
			if (!profile.b_wingAnimationsSetUp && RuntimeServices.EqualityOperator(this.s_horseProperties[0], "Horse") && RuntimeServices.EqualityOperator(this.s_horseProperties[1], "Superhorse02"))
			{
				profile.b_wingAnimationsSetUp = true;
				AnimationEvent animationEvent8 = new AnimationEvent();
				animationEvent8.time = 0.1f;
				animationEvent8.functionName = "PegazusWingAnimationCanter";
				animationEvent8.stringParameter = "Canter1";
				base.animation["Canter1"].clip.AddEvent(animationEvent8);
				AnimationEvent animationEvent9 = new AnimationEvent();
				animationEvent9.time = 0.1f;
				animationEvent9.functionName = "PegazusWingAnimationJump";
				animationEvent9.stringParameter = "Jump1";
				base.animation["Jump1"].clip.AddEvent(animationEvent9);
				base.animation["Jump2"].clip.AddEvent(animationEvent9);
				base.animation["Jump3"].clip.AddEvent(animationEvent9);
				AnimationEvent animationEvent10 = new AnimationEvent();
				animationEvent10.time = 0.1f;
				animationEvent10.functionName = "PegazusWingAnimationWalk";
				animationEvent10.stringParameter = "Walk1";
				base.animation["Walk1"].clip.AddEvent(animationEvent10);
				base.animation["WalkFun1"].clip.AddEvent(animationEvent10);
				base.animation["WalkFun2"].clip.AddEvent(animationEvent10);
				AnimationEvent animationEvent11 = new AnimationEvent();
				animationEvent11.time = 0.1f;
				animationEvent11.functionName = "PegazusWingAnimationIdle";
				animationEvent11.stringParameter = "Idle";
				base.animation["Amble1"].clip.AddEvent(animationEvent11);
				base.animation["AmbleBad1"].clip.AddEvent(animationEvent11);
				base.animation["Gallop1"].clip.AddEvent(animationEvent11);
				base.animation["Idle1"].clip.AddEvent(animationEvent11);
				base.animation["Idle2"].clip.AddEvent(animationEvent11);
				base.animation["Idle3"].clip.AddEvent(animationEvent11);
				base.animation["Idle4"].clip.AddEvent(animationEvent11);
				base.animation["IdleDrink1"].clip.AddEvent(animationEvent11);
				base.animation["IdleEat1"].clip.AddEvent(animationEvent11);
				base.animation["IdleSick1"].clip.AddEvent(animationEvent11);
				base.animation["Kick1"].clip.AddEvent(animationEvent11);
				base.animation["Pull1"].clip.AddEvent(animationEvent11);
				base.animation["PullBad1"].clip.AddEvent(animationEvent11);
				base.animation["PullBadIdle1"].clip.AddEvent(animationEvent11);
				base.animation["PullUp1"].clip.AddEvent(animationEvent11);
				base.animation["Trot1"].clip.AddEvent(animationEvent11);
			}
		}
		if (RuntimeServices.EqualityOperator(this.s_horseProperties[0], "Colt"))
		{
			this.b_coltDown = true;
			this.b_coltStand = false;
			// Three weights for the three ground idles: 45% IdleGround1, 45% IdleGround2, 10%
			// IdleGround3.
			this.i_animChance = new int[]
			{
				45,
				45,
				10
			};
			// The get-up clip plays a single time; when Play2 later sees it as the previous clip,
			// the colt is marked as standing.
			base.animation["IdleGetUp1"].wrapMode = WrapMode.Once;
		}
		else
		{
			base.animation["PullUp1"].wrapMode = WrapMode.Once;
			base.animation["IdleDrink1"].wrapMode = WrapMode.Once;
			base.animation["IdleEat1"].wrapMode = WrapMode.Once;
			string key = profile.currentBuilding;
			if (key == "Stable")
			{
				// The last two weights are zero, so eating and drinking are never picked at random
				// and play only when queued through SetNextAnim.
				this.i_animChance = new int[]
				{
					50,
					17,
					17,
					16,
					0,
					0
				};
			}
			else
			{
				this.i_animChance = new int[]
				{
					50,
					17,
					17,
					16,
					0,
					0
				};
			}
		}
		// In the stable, a healthy horse starts the self-repeating Play2 loop, while a sick one
		// just plays the sick idle.
		if (profile.currentBuilding == "Stable")
		{
			if (RuntimeServices.EqualityOperator(this.s_horseProperties[8], string.Empty))
			{
				this.Play2();
			}
			else
			{
				base.animation.Play("IdleSick1");
			}
			this.go_careingParticle = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ParticleFX/HorseCareingFX"));
			IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.go_careingParticle.transform);
			while (enumerator2.MoveNext())
			{
				object obj2 = enumerator2.Current;
				this.go_careingParticle.transform.parent = base.transform;
			}
			// After this loop go_careingParticle refers to the last child of the instantiated
			// effect, which is the object whose emitter HorseItemDrag switches on and off.
			IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(this.go_careingParticle.transform);
			while (enumerator3.MoveNext())
			{
				Transform particleChild = (Transform)RuntimeServices.Coerce(enumerator3.Current, typeof(Transform));
				this.go_careingParticle = particleChild.gameObject;
				UnityRuntimeServices.Update(enumerator3, particleChild);
			}
			this.go_careingParticle.particleEmitter.emit = false;
			this.go_camera = GameObject.Find("Main Camera");
		}
	}

	public void Update()
	{
		if (this.b_idle)
		{
			this.f_deltaTime += Time.deltaTime;
			// About once a second the record is read again, so illness changes made elsewhere
			// start or stop the healing effect.
			if (!(this.f_deltaTime < 1f))
			{
				this.f_deltaTime = 0f;
				this.s_horseProperties = (UnityScript.Lang.Array)profile.horsesProperties[this.properties.boxIdx].Split(new char[]
				{
					","[0]
				});
				object coerce = this.s_horseProperties[9];
				string s_illnessCounter;
				if (!(coerce is string))
				{
					s_illnessCounter = (string)RuntimeServices.Coerce(coerce, typeof(string));
				}
				else
				{
					s_illnessCounter = (string)coerce;
				}
				// Healing starts when the illness field is set and the counter in field 9 is above
				// zero. It ends only when the field is empty and the counter is back to 0.
				// b_healing stops either call from repeating.
				if (!this.b_healing && !RuntimeServices.EqualityOperator(this.s_horseProperties[8], string.Empty) && UnityBuiltins.parseInt(s_illnessCounter) > 0)
				{
					this.HealingStart();
				}
				if (this.b_healing && RuntimeServices.EqualityOperator(this.s_horseProperties[8], string.Empty) && UnityBuiltins.parseInt(s_illnessCounter) == 0)
				{
					this.HealingEnd();
				}
			}
			// The head follows the pointer only during a steady Idle1 (current and previous clip
			// both Idle1), only when the horse is healthy, and only while the shop is closed.
			if (this.s_animation == "Idle1" && this.s_animationOld == "Idle1")
			{
				if (RuntimeServices.EqualityOperator(this.s_horseProperties[8], string.Empty))
				{
					if (!this.b_shopActive)
					{
						this.FollowMouse();
					}
				}
			}
		}
	}

	public void KickSound()
	{
	}

	public void DrinkSound()
	{
		this.PlaySound("Drink1");
	}

	public void EatSound()
	{
		this.PlaySound("Eat1");
	}

	public void UpSound()
	{
		this.PlaySound("Nyihaha1");
	}

	public void IdleSound()
	{
		// Random.Range with int bounds leaves out the upper bound, so this plays one of Idle1 to
		// Idle8.
		this.PlaySound(RuntimeServices.op_Addition("Idle", UnityEngine.Random.Range(1, 9)));
	}

	public void PegazusWingAnimationCanter()
	{
		base.gameObject.BroadcastMessage("SetPegazusWingAnimation", "Canter1", SendMessageOptions.DontRequireReceiver);
	}

	public void PegazusWingAnimationJump()
	{
		base.gameObject.BroadcastMessage("SetPegazusWingAnimation", "Jump1", SendMessageOptions.DontRequireReceiver);
	}

	public void PegazusWingAnimationWalk()
	{
		base.gameObject.BroadcastMessage("SetPegazusWingAnimation", "Walk1", SendMessageOptions.DontRequireReceiver);
	}

	public void PegazusWingAnimationIdle()
	{
		// The int range gives Idle1, Idle2 or Idle3 for the wings.
		string anim = RuntimeServices.op_Addition("Idle", UnityEngine.Random.Range(1, 4));
		base.gameObject.BroadcastMessage("SetPegazusWingAnimation", anim, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Coroutine that waits 0.25 s before reading the profile. as_gene is split on commas into the
	/// horse type (part 0) and the gene string (part 1).
	/// </summary>
	public IEnumerator SetHorseMaterial(string as_gene)
	{
		string s_horseType = null;
		string s_superhorse = null;
		string[] s_parts = null;
		string s_genes = null;
		string s_prefabID = null;
		string s_meshName = null;
		string s_furMaterialName = null;
		yield return new WaitForSeconds(0.25f);
		this.prof = GameObject.Find("profile");
		this.properties = (profile)this.prof.GetComponent(typeof(profile));
		this.s_horseProperties = (UnityScript.Lang.Array)profile.horsesProperties[this.properties.boxIdx].Split(new char[]
		{
			","[0]
		});
		if (this.prof != null)
		{
			s_parts = as_gene.Split(new char[]
			{
				","[0]
			});
			s_horseType = s_parts[0];
			s_genes = s_parts[1];
			// The superhorse gene chooses a mesh name prefix, a fur material and a one-letter
			// prefab ID, which is broadcast as InitPrefab.
			s_superhorse = this.properties.GetGeneData(s_genes, "Superhorse");
			this.go_mesh = GameObject.Find("HorseMesh");
			if (s_horseType == "Horse")
			{
				if (s_superhorse == "Superhorse01")
				{
					s_meshName = "SuperHorse_Unicornis";
					s_furMaterialName = "SH05_Unicornis_Fur_mat";
					s_prefabID = "F";
				}
				else if (s_superhorse == "Superhorse02")
				{
					s_meshName = "SuperHorse_Pegazus";
					s_furMaterialName = "SH04_Pegazus_Fur_mat";
					s_prefabID = "E";
				}
				else if (s_superhorse == "Superhorse03")
				{
					s_meshName = "SuperHorse_IceSteed";
					s_furMaterialName = "SH03_Ice_Fur_mat";
					s_prefabID = "D";
				}
				else if (s_superhorse == "Superhorse04")
				{
					s_meshName = "SuperHorse_FireSteed";
					s_furMaterialName = "SH02_Fire_Fur_mat";
					s_prefabID = "C";
				}
				else if (s_superhorse == "Superhorse05")
				{
					s_meshName = "SuperHorse_DemonSteed";
					s_furMaterialName = "SH01_Demon_Fur_mat";
					s_prefabID = "B";
				}
				// Mane and tail children get the fur material, and every other child whose name
				// does not start with the chosen mesh prefix is destroyed, so only one superhorse
				// body is left under HorseMesh.
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.go_mesh.transform);
				while (enumerator.MoveNext())
				{
					Transform meshChild = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
					if (meshChild.name == "SuperHorse_Mane")
					{
						meshChild.renderer.material = (Material)Resources.Load(RuntimeServices.op_Addition("Horses/", s_furMaterialName));
						UnityRuntimeServices.Update(enumerator, meshChild);
					}
					else if (meshChild.name == "SuperHorse_Tail")
					{
						meshChild.renderer.material = (Material)Resources.Load(RuntimeServices.op_Addition("Horses/", s_furMaterialName));
						UnityRuntimeServices.Update(enumerator, meshChild);
					}
					else if (!meshChild.name.StartsWith(s_meshName))
					{
						UnityEngine.Object.Destroy(meshChild.gameObject);
						UnityRuntimeServices.Update(enumerator, meshChild);
					}
				}
				base.gameObject.BroadcastMessage("InitPrefab", s_prefabID, SendMessageOptions.DontRequireReceiver);
			}
			if (s_horseType == "Colt")
			{
				// Field 26 of the record names the colt texture, loaded from the Horses resources
				// folder.
				this.go_mesh.renderer.material.mainTexture = (Texture)Resources.Load(RuntimeServices.op_Addition("Horses/", this.s_horseProperties[26]));
			}
		}
		if (!Application.loadedLevelName.Contains("Training"))
		{
			base.transform.Translate(new Vector3(0f, 100f, 0f));
		}
	}

	public void SetHenna(string as_henna)
	{
		Texture t_henna = null;
		t_henna = (Texture)Resources.Load(RuntimeServices.op_Addition("Horses/", as_henna));
		// Puts the loaded texture into the _HennaTex slot of the first material on HorseMesh.
		go_mesh.renderer.materials[0].SetTexture("_HennaTex", t_henna);
	}

	/// <summary>
	/// Routes a tap on the collider named as_collider. With a shop icon selected it goes to the
	/// purchase path, and with an item selected it goes to the item path and either gets a lying
	/// colt up or makes a standing colt kick.
	/// </summary>
	public void HorseTouch(string as_collider)
	{
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		string text = null;
		if (this.properties.o_currentIcon.typeName != string.Empty)
		{
			this.HorseIconTouch(as_collider);
		}
		if (this.properties.o_currentItem.typeName != string.Empty)
		{
			this.HorseItemTouch(as_collider);
			array = (UnityScript.Lang.Array)profile.horsesProperties[this.properties.boxIdx].Split(new char[]
			{
				","[0]
			});
			if (RuntimeServices.EqualityOperator(array[0], "Colt"))
			{
				if (this.b_coltDown)
				{
					this.b_coltDown = false;
					this.SetNextAnim("IdleGetUp1");
					// Once the colt stands, it switches to six weights matching s_idles: 80%
					// Idle1, and 7%, 7% and 6% for Idle2 to Idle4.
					this.i_animChance = new int[]
					{
						80,
						7,
						7,
						6,
						0,
						0
					};
					text = string.Empty;
				}
				else
				{
					this.SetNextAnim("Kick1");
					text = string.Empty;
				}
			}
			string key = text;
			if (key == "BLFootBone2")
			{
				this.SetNextAnim("Kick1");
			}
			else if (key == "BRFootBone2")
			{
				this.SetNextAnim("Kick1");
			}
			else if (key == "LFootBone2")
			{
				this.SetNextAnim("Kick1");
			}
			else if (key == "RFootBone2")
			{
				this.SetNextAnim("Kick1");
			}
			else if (key == "SpineRoot")
			{
				this.SetNextAnim("Kick1");
			}
			else if (key == "Head")
			{
				this.SetNextAnim("Kick1");
			}
		}
		// The rest runs only when neither an icon nor an item is selected; a plain tap then gets a
		// lying colt up.
		if (this.properties.o_currentIcon.typeName != string.Empty)
		{
			return;
		}
		if (!(this.properties.o_currentItem.typeName == string.Empty))
		{
			return;
		}
		text = as_collider;
		array = (UnityScript.Lang.Array)profile.horsesProperties[this.properties.boxIdx].Split(new char[]
		{
			","[0]
		});
		if (!RuntimeServices.EqualityOperator(array[0], "Colt"))
		{
			return;
		}
		if (this.b_coltDown)
		{
			this.b_coltDown = false;
			this.SetNextAnim("IdleGetUp1");
			this.i_animChance = new int[]
			{
				80,
				7,
				7,
				6,
				0,
				0
			};
			text = string.Empty;
		}
		else
		{
			text = string.Empty;
		}
	}

	public void ItemDropParticle(Transform atr_object)
	{
		// The drop effect is spawned only for icons whose type name starts with Drug or Shoe, and
		// it is parented at the touched object's origin.
		if (this.properties.o_currentIcon.typeName.StartsWith("Drug") || this.properties.o_currentIcon.typeName.StartsWith("Shoe"))
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.go_itemDropParticlePrefab);
			gameObject.transform.parent = atr_object;
			gameObject.transform.localPosition = Vector3.zero;
		}
	}

	public void HorseItemTouch(string as_collider)
	{
		string s_idName;
		s_idName = default(string);
		// Drops the last two characters of the item type name, so for example "Scanner00" becomes
		// "Scanner".
		s_idName = this.properties.o_currentItem.typeName.Substring(0, this.properties.o_currentItem.typeName.Length - 2);
		string text = as_collider;
		// A scanner used on the spine or chest colliders asks the held item object to analyse the
		// horse.
		if (text == "SpineRoot")
		{
			string key = s_idName;
			if (key == "Scanner")
			{
				this.properties.go_item.SendMessage("AnalyzeHorse", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (text == "Chest")
		{
			string key2 = s_idName;
			if (key2 == "Scanner")
			{
				this.properties.go_item.SendMessage("AnalyzeHorse", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void HorseIconTouch(string as_collider)
	{
		GameObject go_shop;
		go_shop = null;
		shop_ios sc_shop;
		sc_shop = null;
		shop2 sc_shop2;
		sc_shop2 = null;
		bool b_state;
		b_state = false;
		// A purchase happens only when the touched collider name ends with the collider the icon
		// expects. Whichever shop component is present does the buy (shop2 runs second, so its
		// result is kept if both exist), and the held item is told the result.
		if (as_collider.EndsWith(this.properties.o_currentIcon.s_collider))
		{
			go_shop = GameObject.Find("Shop");
			sc_shop = (shop_ios)go_shop.GetComponent(typeof(shop_ios));
			sc_shop2 = (shop2)go_shop.GetComponent(typeof(shop2));
			if (sc_shop != null)
			{
				b_state = sc_shop.BuyItem(this.properties.o_currentIcon);
			}
			if (sc_shop2 != null)
			{
				b_state = sc_shop2.BuyItem(this.properties.o_currentIcon);
			}
			if (this.properties.go_item != null)
			{
				this.properties.go_item.SendMessage("BuyItem", b_state, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// A negative ID (-1) sets the leg pose back to Idle1 in SelectAnim. i_oldLegId keeps the last
	/// real leg, and children are told the new ID through SetItemDragFlag.
	/// </summary>
	public void SetLegID(int ai_id)
	{
		i_legId = ai_id;
		if (ai_id >= 0)
		{
			i_oldLegId = ai_id;
		}
		base.gameObject.BroadcastMessage("SetItemDragFlag", i_legId);
	}

	public IEnumerator SetNextLegID()
	{
		// After 1.7 s of successful care the next leg is chosen. b_nextLegCareing is set again
		// only then, so HorseItemDrag starts one of these coroutines at a time.
		yield return new WaitForSeconds((float)1.7);
		SetLegID(GetNextLegID());
		b_nextLegCareing = true;
	}

	public int GetNextLegID()
	{
		int value;
		value = default(int);
		if (i_legCareingOrder.length == 0)
		{
			// When the queue is empty it is refilled in the order 2, 3, 1, 0. In SelectAnim that
			// is right front, right back, left back, then left front, after which the order
			// repeats.
			i_legCareingOrder = (UnityScript.Lang.Array)(new int[]
			{
				2,
				3,
				1,
				0
			});
		}
		value = RuntimeServices.UnboxInt32(i_legCareingOrder.Shift());
		return value;
	}

	/// <summary>
	/// Handles one drag step of a care item. as_array[0] is the collider under the drag and
	/// as_array[1] is a float amount; the scanner is left out here because HorseItemTouch handles
	/// it.
	/// </summary>
	public void HorseItemDrag(string[] as_array)
	{
		float f_amount;
		f_amount = default(float);
		int i_mood;
		i_mood = default(int);
		int i_relax;
		i_relax = default(int);
		UnityScript.Lang.Array array;
		array = new UnityScript.Lang.Array();
		bool b_state;
		b_state = false;
		RaycastHit hit;
		hit = default(RaycastHit);
		Ray ray;
		ray = default(Ray);
		if (this.properties == null)
		{
			Debug.Log("--- no properties");
		}
		else if (RuntimeServices.EqualityOperator(this.properties.o_currentItem, null))
		{
			Debug.Log("--- no item");
		}
		else if (this.properties.o_currentItem.typeName != string.Empty && this.properties.o_currentItem.typeName != "Scanner00")
		{
			f_amount = float.Parse(as_array[1]);
			// The pick ray is offset 32 pixels right and 32 pixels down from the pointer.
			ray = this.go_camera.camera.ScreenPointToRay(new Vector3(Input.mousePosition.x + 32f, Input.mousePosition.y - 32f, Input.mousePosition.z));
			array = (UnityScript.Lang.Array)profile.horsesProperties[this.properties.boxIdx].Split(new char[]
			{
				","[0]
			});
			// The drag counts as correct when the collider name ends with the item's expected
			// collider; an item meant for SpineRoot also accepts Neck2 and Chest.
			if (as_array[0].EndsWith(this.properties.o_currentItem.s_collider))
			{
				b_state = true;
			}
			if (as_array[0] == "Neck2" && this.properties.o_currentItem.s_collider == "SpineRoot")
			{
				b_state = true;
			}
			if (as_array[0] == "Chest" && this.properties.o_currentItem.s_collider == "SpineRoot")
			{
				b_state = true;
			}
			if (b_state)
			{
				this.go_careingParticle.particleEmitter.emit = true;
				if (Physics.Raycast(ray, out hit))
				{
					if (RuntimeServices.EqualityOperator(array[0], "Colt") && this.b_coltDown)
					{
						this.b_coltDown = false;
						this.SetNextAnim("IdleGetUp1");
					}
					// The care effect is placed 2 units short of the hit point along the ray, that
					// is, on the camera side of the surface.
					this.go_careingParticle.transform.position = ray.GetPoint(hit.distance - 2f);
					if (this.b_nextLegCareing)
					{
						this.b_nextLegCareing = false;
						this.StartCoroutine_Auto(this.SetNextLegID());
					}
				}
				// b_ready is cleared while the shared record is rebuilt and set again once the new
				// string has been stored.
				profile.b_ready = false;
				object obj = array[13];
				string s_relax = obj as string;
				if (s_relax == null)
				{
					s_relax = (string)RuntimeServices.Coerce(obj, typeof(string));
				}
				i_relax = int.Parse(s_relax) + this.properties.o_currentItem.relaxRegeneration;
				object obj2 = array[14];
				string s_mood = obj2 as string;
				if (s_mood == null)
				{
					s_mood = (string)RuntimeServices.Coerce(obj2, typeof(string));
				}
				i_mood = int.Parse(s_mood) + this.properties.o_currentItem.moodRegeneration;
				f_amount *= 2f;
				// Fields 13 (relax) and 14 (mood) increase by the stored value plus the item's
				// regeneration plus the amount doubled times 100000, capped at 10000000. Example:
				// relax 500000, regeneration 0, amount 0.01 gives 0.02 × 100000 = 2000, so 502000.
				array[13] = i_relax + f_amount * 100000f > 10000000f ? "10000000" : RuntimeServices.op_Addition(string.Empty, UnityBuiltins.parseInt(i_relax + f_amount * 100000f));
				array[14] = i_mood + f_amount * 100000f > 10000000f ? "10000000" : RuntimeServices.op_Addition(string.Empty, UnityBuiltins.parseInt(i_mood + f_amount * 100000f));
				profile.horsesProperties[this.properties.boxIdx] = array.join(",");
				profile.b_ready = true;
				this.b_badCareing = false;
			}
			else
			{
				this.go_careingParticle.particleEmitter.emit = false;
				// A wrong drag reacts only once per run of wrong drags: a horse, or a colt that
				// has finished getting up, kicks, and a slower 0.5 s cross-fade is used. A correct
				// drag resets the flag.
				if (!this.b_badCareing)
				{
					this.b_badCareing = true;
					if (RuntimeServices.EqualityOperator(array[0], "Colt") && !this.b_coltDown && this.b_coltStand)
					{
						this.SetNextAnim("Kick1");
					}
					if (RuntimeServices.EqualityOperator(array[0], "Horse"))
					{
						this.SetNextAnim("Kick1");
					}
					this.f_crossFadeTime = 0.5f;
				}
			}
		}
	}

	public void HorseItemDragOver()
	{
		if (this.go_careingParticle != null)
		{
			this.go_careingParticle.particleEmitter.emit = false;
		}
	}

	public void Play2()
	{
		// A queued name from SetNextAnim wins over a random pick and is used once.
		if (this.s_animationNext == string.Empty)
		{
			this.s_animation = this.SelectAnim();
		}
		else
		{
			this.s_animation = this.s_animationNext;
			this.s_animationNext = string.Empty;
		}
		// When entering or leaving the sick idle while idling, the fade lasts 1 s. Outside idling,
		// the sick idle is played once with Walk1 blended in at weight 0.5, and b_idleSick keeps
		// this from restarting.
		if (this.s_animation == "IdleSick1" || this.s_animationOld == "IdleSick1")
		{
			if (this.b_idle)
			{
				base.animation.CrossFade(this.s_animation, 1f);
				this.b_idleSick = false;
			}
			else if (!this.b_idleSick)
			{
				this.b_idleSick = true;
				base.animation.Play("IdleSick1");
				base.animation.Blend("Walk1", 0.5f, 0.5f);
			}
		}
		else if (this.s_animation == "Walk1" || this.s_animationOld == "Walk1")
		{
			base.animation.CrossFade(this.s_animation, 0.5f, PlayMode.StopAll);
		}
		else
		{
			if (this.b_headPositioned && this.s_animation != "Idle1")
			{
				this.b_headPositioned = false;
				this.f_crossFadeTime = 0.5f;
			}
			// Other clips cross-fade only when the name changes, so repeating Idle1 keeps playing
			// without a restart.
			if (this.s_animation != this.s_animationOld)
			{
				base.animation.CrossFade(this.s_animation, this.f_crossFadeTime, PlayMode.StopAll);
			}
		}
		if (this.b_idle)
		{
			// CancelInvoke comes first so only one timed Play2 chain is running; the next call is
			// set for the chosen clip's length.
			this.CancelInvoke();
			this.Invoke("Play2", base.animation[this.s_animation].length);
		}
		// The fade time goes back to 0.01 s except after Kick1, so a 0.5 s fade set for a wrong
		// drag covers both fading into the kick and fading out of it.
		if (this.s_animation != "Kick1")
		{
			this.f_crossFadeTime = 0.01f;
		}
		if (this.s_animationOld == "IdleGetUp1")
		{
			this.b_coltStand = true;
		}
		// PullUp1 switches the selection menu off in SetNextAnim; it comes back on here once the
		// clip that follows PullUp1 starts.
		if (this.s_animationOld == "PullUp1" && this.go_horseSelect != null)
		{
			this.go_horseSelect.SendMessage("SetEnableMenu", true);
		}
		this.s_animationOld = this.s_animation;
	}

	public string SelectAnim()
	{
		string result;
		result = null;
		int i_rnd;
		i_rnd = default(int);
		int i_anim;
		i_anim = default(int);
		// Rolls 1 to 100 and subtracts weights until the roll fits in one. Example with 50, 17,
		// 17, 16: a roll of 60 is over 50, which leaves 10; 10 fits in 17, so slot 1 (Idle2) is
		// picked.
		i_rnd = UnityEngine.Random.Range(1, 101);
		while (i_rnd > this.i_animChance[i_anim])
		{
			i_rnd -= this.i_animChance[i_anim];
			i_anim++;
		}
		if (RuntimeServices.EqualityOperator(this.s_horseProperties[0], "Colt") && !this.b_coltDown)
		{
			result = this.s_idles[i_anim];
		}
		if (RuntimeServices.EqualityOperator(this.s_horseProperties[0], "Colt") && this.b_coltDown)
		{
			result = this.s_groundIdles[i_anim];
		}
		if (RuntimeServices.EqualityOperator(this.s_horseProperties[0], "Horse"))
		{
			switch (this.i_careingAnimID)
			{
			case 0:
				{
					result = this.s_idles[i_anim];
					// A repeat of the previous idle is rolled again, except for Idle1, which may
					// follow itself.
					while (result == this.s_animationOld)
					{
						if (!(result != "Idle1"))
						{
							break;
						}
						i_anim = 0;
						i_rnd = UnityEngine.Random.Range(1, 101);
						while (i_rnd > this.i_animChance[i_anim])
						{
							i_rnd -= this.i_animChance[i_anim];
							i_anim++;
						}
						result = this.s_idles[i_anim];
					}
					break;
				}
			// Care IDs 1 to 3 play the head, body or current-leg care clip with a 0.5 s fade
			// instead of an idle.
			case 1:
				result = "CareHead";
				this.f_crossFadeTime = 0.5f;
				break;
			case 2:
				result = "CareBody";
				this.f_crossFadeTime = 0.5f;
				break;
			case 3:
				switch (this.i_legId)
				{
				case -1:
					result = "Idle1";
					break;
				case 0:
					result = "CareLFLeg";
					break;
				case 1:
					result = "CareLBLeg";
					break;
				case 2:
					result = "CareRFLeg";
					break;
				case 3:
					result = "CareRBLeg";
					break;
				}
				this.f_crossFadeTime = 0.5f;
				break;
			}
		}
		// A non-empty illness field overrides every choice above with the sick idle.
		if (!RuntimeServices.EqualityOperator(this.s_horseProperties[8], string.Empty))
		{
			result = "IdleSick1";
		}
		return result;
	}

	public void FollowMouse()
	{
		int i_screenThird;
		i_screenThird = default(int);
		int i_pose;
		i_pose = default(int);
		// Splits the screen into a 3 by 3 grid, with columns numbered from the left and rows from
		// the bottom. The pose is column + 1 + (2 − row) × 3, so top-left is 1 and bottom-right is
		// 9. Example at 1920×1080 with the pointer at (1500, 200): column 1500/640 = 2, row
		// 200/360 = 0, pose 3 + 6 = 9.
		i_screenThird = (int)(Input.mousePosition.x / (Screen.width / 3));
		i_pose = i_screenThird + 1;
		i_screenThird = (int)(Input.mousePosition.y / (Screen.height / 3));
		i_pose += (2 - i_screenThird) * 3;
		if (i_pose != this.i_headPoseIdx)
		{
			this.i_headPoseIdx = i_pose;
			// Values outside 1 to 9, such as when the pointer is at or beyond the screen edge,
			// update the stored index but play no pose.
			if (i_pose > 0 && i_pose < 10)
			{
				this.b_headPositioned = true;
				base.animation.CrossFadeQueued(RuntimeServices.op_Addition("HeadPose", i_pose), 0.8f, QueueMode.PlayNow);
			}
		}
	}

	/// <summary>
	/// Turning idling on restarts the Play2 loop. Turning it off stops the timed chain and plays
	/// Walk1, or the sick idle, once without scheduling another call.
	/// </summary>
	public void RunIdles(bool ab_state)
	{
		this.b_idle = ab_state;
		if (ab_state)
		{
			this.Play2();
			return;
		}
		this.CancelInvoke();
		this.prof = GameObject.Find("profile");
		if (this.prof != null)
		{
			this.properties = (profile)this.prof.GetComponent(typeof(profile));
		}
		this.s_horseProperties = (UnityScript.Lang.Array)profile.horsesProperties[this.properties.boxIdx].Split(new char[]
		{
			","[0]
		});
		if (RuntimeServices.EqualityOperator(this.s_horseProperties[8], string.Empty))
		{
			this.SetNextAnim("Walk1");
		}
		else
		{
			this.SetNextAnim("IdleSick1");
		}
		this.Play2();
	}

	public void SetIdle(bool ab_value)
	{
		this.b_idle = ab_value;
	}

	public void SetShop(bool ab_value)
	{
		this.b_shopActive = ab_value;
		if (this.b_shopActive)
		{
			// Opening the shop queues Idle2; Update also stops the head following the pointer
			// while the shop flag is set.
			this.SetNextAnim("Idle2");
		}
	}

	public void SetCareingAnim(int ai_value)
	{
		this.f_crossFadeTime = 0.5f;
		this.b_badCareing = false;
		this.i_careingAnimID = ai_value;
		// Choosing leg care starts on the next leg from the rotating queue straight away.
		if (ai_value == 3)
		{
			this.SetLegID(this.GetNextLegID());
		}
	}

	/// <summary>
	/// Only one name can be queued: a request is ignored while another is still waiting for Play2.
	/// Every name except IdleSick1 is also ignored when the illness field is set.
	/// </summary>
	public void SetNextAnim(string as_animName)
	{
		string key = as_animName;
		if (key == "IdleDrink1")
		{
			if (RuntimeServices.EqualityOperator(this.s_horseProperties[8], string.Empty))
			{
				this.s_animationNext = ((!(this.s_animationNext == string.Empty)) ? this.s_animationNext : as_animName);
			}
		}
		else if (key == "IdleEat1")
		{
			if (RuntimeServices.EqualityOperator(this.s_horseProperties[8], string.Empty))
			{
				this.s_animationNext = ((!(this.s_animationNext == string.Empty)) ? this.s_animationNext : as_animName);
			}
		}
		else if (key == "IdleSick1")
		{
			this.s_animationNext = ((!(this.s_animationNext == string.Empty)) ? this.s_animationNext : as_animName);
		}
		else
		{
			if (key == "PullUp1" && this.go_horseSelect != null)
			{
				this.go_horseSelect.SendMessage("SetEnableMenu", false);
			}
			if (RuntimeServices.EqualityOperator(this.s_horseProperties[8], string.Empty))
			{
				this.s_animationNext = ((!(this.s_animationNext == string.Empty)) ? this.s_animationNext : as_animName);
			}
		}
	}

	public AudioSource PlaySound(string as_sound)
	{
		AudioClip audioClip;
		audioClip = null;
		float lifeTime;
		lifeTime = default(float);
		string key;
		// Idle sounds live for their clip length; the other named sounds use fixed lifetimes of 1
		// s or 1.5 s.
		if (as_sound.StartsWith("Idle"))
		{
			audioClip = (AudioClip)Resources.Load(RuntimeServices.op_Addition("Sound/FXHorse/", as_sound));
			lifeTime = audioClip.length;
		}
		else
		{
			key = as_sound;
			if (key == "Drink1")
			{
				audioClip = (AudioClip)Resources.Load(RuntimeServices.op_Addition("Sound/FXHorse/", as_sound));
				lifeTime = 1f;
			}
			else if (key == "Eat1")
			{
				audioClip = (AudioClip)Resources.Load(RuntimeServices.op_Addition("Sound/FXHorse/", as_sound));
				lifeTime = 1f;
			}
			else if (key == "Nyihaha1")
			{
				audioClip = (AudioClip)Resources.Load(RuntimeServices.op_Addition("Sound/FXHorse/", as_sound));
				lifeTime = 1.5f;
			}
		}
		GameObject go;
		// Each sound gets its own temporary object at the horse's position, destroyed after its
		// lifetime, and plays at the volume stored on profile.
		go = new GameObject("One shot audio");
		go.transform.position = base.transform.position;
		AudioSource source;
		source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = audioClip;
		source.volume = profile.f_soundVolume;
		source.Play();
		UnityEngine.Object.Destroy(go, lifeTime);
		return source;
	}

	public void HealingStart()
	{
		this.b_healing = true;
		// The healing effect is attached to the horse at its local origin with no rotation, so it
		// moves with the model.
		this.go_healingParticle = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ParticleFX/HorseHealingFX"));
		this.go_healingParticle.transform.parent = base.transform;
		this.go_healingParticle.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.go_healingParticle.transform.localRotation = Quaternion.identity;
	}

	public void HealingEnd()
	{
		this.b_healing = false;
		Transform particleChild;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.go_healingParticle.transform);
		while (enumerator.MoveNext())
		{
			object obj2 = enumerator.Current;
			particleChild = (Transform)RuntimeServices.Coerce(obj2, typeof(Transform));
			// Emission is stopped on each child and the object is destroyed 3 s later, so
			// particles already emitted can fade out.
			particleChild.particleEmitter.emit = false;
			UnityRuntimeServices.Update(enumerator, particleChild);
		}
		UnityEngine.Object.Destroy(this.go_healingParticle, 3f);
	}
}
