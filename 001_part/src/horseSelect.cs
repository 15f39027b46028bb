/*
 * Shows the horse in the profile's current box and lets the player step through boxes 1 to 12. It
 * also draws the horse's name, mood bar and relax bar at the bottom of the screen, with prev and
 * next buttons. Each horse is a comma-separated record in profile.horsesProperties. GetNextHorse
 * walks those slots, spawns the horse through ShowHorse and attaches its items through ShowItems.
 * It returns a type code, and both the shop or story object and the empty-box collider act on that
 * code. In the Stable, ChangeHorse hides the switch behind a fade; elsewhere HorseOut and HorseIn
 * set the lerp fields that Update uses to walk the horse out past HorseRootEnd and in from
 * HorseRootStart. b_enableMenu works as a lock: a change clears it, and arrival or the end of the
 * fade sets it again.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class horseSelect : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	private GameObject go_shopOrStory;
	private GameObject go_boxCollider;
	/// <summary>
	/// Item objects spawned by ShowItems, stored at the position of their entry in the item list,
	/// so unused positions stay null; the next ShowItems call destroys the non-null ones.
	/// </summary>
	private UnityScript.Lang.Array go_items = new UnityScript.Lang.Array();
	private GameObject go_horseRootStart;
	private GameObject go_horseRootCenter;
	private GameObject go_horseRootEnd;
	/// <summary>
	/// Walk-out progress, counted down by Update from 1 to 0; it is used directly as the lerp
	/// factor from HorseRootEnd to HorseRootCenter, so the horse moves from center toward the end
	/// point.
	/// </summary>
	private float f_outLerp;
	/// <summary>
	/// Walk-in progress, counted down from 1 by Update once ShowHorse sets it; 1 minus this value,
	/// eased by Hermite, places the horse between HorseRootStart and HorseRootCenter.
	/// </summary>
	private float f_inLerp;
	/// <summary>
	/// Seconds one walk takes: root distance divided by 1.6 for a healthy horse or by 1 for an ill
	/// one, so a 3.2 unit path takes 2 s healthy and 3.2 s ill.
	/// </summary>
	private float f_time;
	/// <summary>
	/// True while a freshly loaded horse has not yet finished walking in; Update clears it on
	/// arrival and reopens the menu.
	/// </summary>
	private bool b_newHorse = true;
	/// <summary>
	/// Gate for the prev and next buttons; cleared at the start of every change and set again only
	/// when the change completes.
	/// </summary>
	private bool b_enableMenu = true;
	private GameObject go_clock;
	private bool b_showHorseInfo;
	private string s_horseDescription;
	private int i_mood;
	private int i_relax;
	private GameObject go_coltStone;
	/// <summary>
	/// When true, OnGUI rebuilds s_description on its next info draw, so the text is cached while
	/// the pointer stays on the name.
	/// </summary>
	private bool b_description = true;
	private string[] s_description;
	private GameObject go_table;
	/// <summary>
	/// True until the pointer enters the name label, so the description is rebuilt once per hover
	/// rather than every frame.
	/// </summary>
	private bool b_firstHit = true;
	private string s_infoLabel;
	private GameObject go_horseFade;
	private bool b_moodFlash;
	private bool b_moodFlashIn;
	private bool b_moodFlashOut;
	/// <summary>
	/// Mood value the bar last settled on; a difference from i_mood starts the red flash, and the
	/// flash end copies i_mood here.
	/// </summary>
	private int i_moodOld;
	private float f_lerp;
	private Matrix4x4 tRotation;
	private GameObject go_derby;
	private GameObject go_quest;
	/// <summary>
	/// Lets Update start the idle animation only once per walk-in.
	/// </summary>
	private bool b_beforeIn = true;
	private string s_prevHorseTooltip;
	private string s_nextHorseTooltip;
	/// <summary>
	/// Each tooltip flag remembers whether its tooltip is shown, so SetTooltip is called only when
	/// the pointer enters or leaves a region, not every GUI event.
	/// </summary>
	private bool b_prevHorseTooltip;
	private bool b_nextHorseTooltip;
	private string s_moodTooltip;
	private string s_relaxTooltip;
	private bool b_moodTooltip;
	private bool b_relaxTooltip;
	/// <summary>
	/// True when field 8 of the horse record is not empty; it slows the walk speed used for f_time.
	/// </summary>
	private bool b_ill;
	private bool b_horseTooltip;
	private string s_horseTooltip;
	public bool b_gui = true;
	public bool b_select = true;
	public GUISkin skin;
	public Texture t_nameBar;
	public Texture t_nameBox;
	public Texture t_goldBar;
	public Texture t_orangeBar;
	public Texture t_cyanBar;
	public GameObject go_grownupParticle;
	private int i_width;
	private int i_height;

	public virtual IEnumerator Start()
	{
		var f_distance = (float) 0;
		i_width = Screen.width;
		i_height = Screen.height;
		// With screen scaling on, layout uses the mod resolution, matching the ScaleAroundPivot
		// applied in OnGUI.
		if (global.b_screenScaleMod) {
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		prof = GameObject.Find("profile");
		properties = (profile) prof.GetComponent(typeof(profile));
		go_boxCollider = GameObject.Find("/Inside/InsideBuilding/Horse");
		go_table = GameObject.Find("Table");
		go_horseFade = GameObject.Find("HorseFade");
		s_infoLabel = dictionary.GetWord("M_Info", profile.language, 2);
		if (profile.currentBuilding == "Stable") {
			// In the Stable the first half second passes before the box contents are checked; an
			// empty record shows the empty-box collider and default items, any other record hides
			// the collider.
			yield return new WaitForSeconds(0.5f);
			if (profile.horsesProperties[properties.boxIdx].StartsWith("Empty")) {
				ShowEmptyBoxCollider(0);
			} else {
				ShowEmptyBoxCollider(1);
			}
			go_coltStone = GameObject.Find("/Inside/InsideBuilding/Stone");
			go_coltStone.SetActive(false);
		}
		go_shopOrStory = GameObject.Find("Shop");
		if (go_shopOrStory == null) {
			go_shopOrStory = GameObject.Find("Story");
		}
		go_horseRootStart = GameObject.Find("HorseRootStart");
		go_horseRootCenter = GameObject.Find("HorseRootCenter");
		go_horseRootEnd = GameObject.Find("HorseRootEnd");
		go_derby = GameObject.Find("Derby");
		go_quest = GameObject.Find("Quest");
		if (0 < profile.horsesProperties[properties.boxIdx].Length) {
			var s_horse_var = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			// Field 8 of the record marks illness; it must be known before f_time is computed
			// below.
			b_ill = string.Empty != s_horse_var[8];
		}
		if (profile.currentBuilding == "Gate") {
			go_derby.SetActive(false);
			go_quest.SetActive(false);
		}
		if (go_horseRootCenter != null) {
			f_distance = Vector3.Distance(go_horseRootStart.transform.position, go_horseRootCenter.transform.position);
			if (b_ill) {
				// Walk duration from the start root to the center, e.g. a distance of 4 gives 2.5
				// s healthy and 4 s ill.
				f_time = f_distance / 1f;
			} else {
				f_time = f_distance / 1.6f;
			}
		}
		Debug.Log("Horse number " + properties.horseNumber);
		// With only one horse, switching makes no sense, so the buttons stay off outside the
		// Stable, and in the Stable when there is one box.
		if (properties.horseNumber == 1 && profile.currentBuilding != "Stable") {
			b_enableMenu = false;
		}
		if (properties.horseNumber == 1 && profile.currentBuilding == "Stable" && properties.i_boxNumber == 1) {
			b_enableMenu = false;
		}
		// The horse is loaded half a second later through GetActualHorse. In the Stable, the 0.55
		// s wait below lets that load run first, so RunIdles reaches the new horse.
		Invoke("GetActualHorse", 0.5f);
		if (profile.currentBuilding == "Stable") {
			yield return new WaitForSeconds(0.55f);
			if (properties.g_horse != null) {
				properties.g_horse.SendMessage("RunIdles", true);
			}
		}
		s_prevHorseTooltip = dictionary.GetWord("T_Previous", profile.language, 2);
		s_nextHorseTooltip = dictionary.GetWord("T_Next", profile.language, 2);
		s_moodTooltip = dictionary.GetWord("T_Mood", profile.language, 2);
		s_relaxTooltip = dictionary.GetWord("T_Relax", profile.language, 2);
		s_horseTooltip = dictionary.GetWord("T_HorseInfo", profile.language, 2);
	}

	public virtual void Update()
	{
		// Walk animation only runs outside the Stable; in the Stable the horse stays at
		// HorseRootStart and changes are covered by the fade.
		if (profile.currentBuilding != "Stable") {
			if (properties.g_horse != null) {
				if (!(f_outLerp <= 0)) {
					// Dividing by f_time makes the factor reach 0 after f_time seconds regardless
					// of frame rate.
					f_outLerp -= Time.deltaTime / f_time;
					properties.g_horse.transform.position = Vector3.Lerp(go_horseRootEnd.transform.position, go_horseRootCenter.transform.position, f_outLerp);
					properties.g_horse.transform.rotation = Quaternion.Lerp(go_horseRootEnd.transform.rotation, go_horseRootCenter.transform.rotation, f_outLerp);
				}
				if (!(f_inLerp <= 0)) {
					f_inLerp -= Time.deltaTime / f_time;
					var f_lerpPos = Mathfx.Hermite(0, 1, 1 - f_inLerp);
					properties.g_horse.transform.position = Vector3.Lerp(go_horseRootStart.transform.position, go_horseRootCenter.transform.position, f_lerpPos);
					properties.g_horse.transform.rotation = Quaternion.Lerp(go_horseRootStart.transform.rotation, go_horseRootCenter.transform.rotation, f_lerpPos);
				}
				// f_inLerp is the remaining fraction of the walk, so 0.3 / f_time marks the last
				// 0.3 seconds; idles start then so the horse settles as it arrives.
				if (0.3f / f_time >= f_inLerp && b_beforeIn && b_newHorse) {
					b_beforeIn = false;
					properties.g_horse.SendMessage("RunIdles", true);
				}
				// Arrival: the menu reopens, and at the Gate the derby and quest objects that
				// HorseOut hid come back.
				if (0 >= f_inLerp && b_newHorse) {
					b_newHorse = false;
					b_enableMenu = true;
					b_beforeIn = true;
					if (profile.currentBuilding == "Gate") {
						go_derby.SetActive(true);
						go_quest.SetActive(true);
					}
				}
			}
			// Checked every frame, so a single horse keeps the buttons off even after arrival
			// re-enabled them.
			if (properties.horseNumber == 1) {
				b_enableMenu = false;
			}
		}
	}

	public virtual void OnGUI()
	{
		string[] s_horse = null;
		Rect r_name = new Rect();
		if (b_gui && profile.b_gui) {
			if (global.b_screenScaleMod) {
				GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0, 0));
			}
			GUI.depth = 20;
			// Records that are empty or of type Empty leave s_horse null; every later use of
			// s_horse sits behind this same test.
			if (!profile.horsesProperties[properties.boxIdx].StartsWith("Empty") && profile.horsesProperties[properties.boxIdx] != string.Empty) {
				s_horse = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			}
			if (b_showHorseInfo) {
				GUI.skin = null;
				// The description is built once per hover from the parsed record; see b_firstHit
				// below.
				if (b_description) {
					b_description = false;
					s_description = GetHorseDescription(s_horse);
				}
				guiGlobal.InfoWindow2(new Rect(i_width / 2 - 190, i_height - 229, 380, 200), s_description);
			}
			GUI.skin = skin;
			// A 1024 by 128 group centered at the bottom edge; all rectangles below are relative
			// to it.
			GUI.BeginGroup(new Rect(i_width / 2 - 512, i_height - 128, 1024, 128));
			Graphics.DrawTexture(new Rect(297, 20, 430, 68), t_nameBox);
			Graphics.DrawTexture(new Rect(304, 96, 416, 16), t_goldBar);
			if (b_select && b_enableMenu) {
				// The click is ignored while the shop is open. Otherwise the menu locks at once,
				// so a second click cannot start another change before this one finishes.
				if (GUI.Button(new Rect(300, 22, 54, 54), string.Empty, "buttonPrev") && !@global.b_shopOpen) {
					b_enableMenu = false;
					mouseCursor.SetCursor("DefaultCursor_icon");
					properties.o_currentIcon.Clear();
					properties.o_currentItem.Clear();
					StartCoroutine_Auto(ChangeHorse(-1));
				}
				if (profile.b_tutorial) {
					if (new Rect(300, 22, 54, 54).Contains(Event.current.mousePosition) && !b_prevHorseTooltip) {
						mouseCursor.SetTooltip(true, s_prevHorseTooltip);
						b_prevHorseTooltip = true;
					}
					if (!new Rect(300, 22, 54, 54).Contains(Event.current.mousePosition) && b_prevHorseTooltip) {
						mouseCursor.SetTooltip(false, string.Empty);
						b_prevHorseTooltip = false;
					}
				}
				if (GUI.Button(new Rect(670, 22, 54, 54), string.Empty, "buttonNext") && !@global.b_shopOpen) {
					b_enableMenu = false;
					mouseCursor.SetCursor("DefaultCursor_icon");
					properties.o_currentIcon.Clear();
					properties.o_currentItem.Clear();
					StartCoroutine_Auto(ChangeHorse(1));
				}
				if (profile.b_tutorial) {
					if (new Rect(670, 22, 54, 54).Contains(Event.current.mousePosition) && !b_nextHorseTooltip) {
						mouseCursor.SetTooltip(true, s_nextHorseTooltip);
						b_nextHorseTooltip = true;
					}
					if (!new Rect(670, 22, 54, 54).Contains(Event.current.mousePosition) && b_nextHorseTooltip) {
						mouseCursor.SetTooltip(false, string.Empty);
						b_nextHorseTooltip = false;
					}
				}
			}
			if (!profile.horsesProperties[properties.boxIdx].StartsWith("Empty") && profile.horsesProperties[properties.boxIdx] != string.Empty) {
				// && binds tighter than ||, so adult horses show bars everywhere while colts show
				// them only in the Stable.
				if (s_horse[0] == "Horse" || s_horse[0] == "Colt" && profile.currentBuilding == "Stable") {
					// Field 13 is relax and field 14 is mood; both bars treat 10,000,000 as full.
					i_relax = UnityBuiltins.parseInt(s_horse[13]);
					i_mood = UnityBuiltins.parseInt(s_horse[14]);
					r_name = new Rect(297, 30, 430, 40);
					GUI.Label(r_name, s_horse[2], "labelHorseName");
					if (r_name.Contains(Event.current.mousePosition)) {
						b_showHorseInfo = true;
						if (b_firstHit) {
							b_description = true;
						}
						b_firstHit = false;
					} else {
						b_firstHit = true;
						b_showHorseInfo = false;
					}
					if (r_name.Contains(Event.current.mousePosition) && !b_horseTooltip && profile.b_tutorial) {
						if (!b_horseTooltip) {
							mouseCursor.SetTooltip(true, s_horseTooltip);
						}
						b_horseTooltip = true;
					}
					if (!r_name.Contains(Event.current.mousePosition) && b_horseTooltip) {
						b_horseTooltip = false;
						if (profile.b_tutorial) {
							mouseCursor.SetTooltip(false, string.Empty);
						}
					}
					GUI.enabled = true;
					// Mood change flash: f_lerp rises to 1 in half a second and falls back in
					// another half, tinting the mood bar from white to red; only then does
					// i_moodOld take the new value.
					if (!b_moodFlash && i_moodOld != i_mood) {
						b_moodFlash = true;
						b_moodFlashIn = true;
					}
					if (b_moodFlashIn) {
						f_lerp += Time.deltaTime * 2;
						if (1 <= f_lerp) {
							b_moodFlashIn = false;
							b_moodFlashOut = true;
						}
					}
					if (b_moodFlashOut) {
						f_lerp -= Time.deltaTime * 2;
						if (0 >= f_lerp) {
							b_moodFlashOut = false;
							i_moodOld = i_mood;
							b_moodFlash = false;
						}
					}
					GUI.color = Color.Lerp(new Color(1, 1, 1), new Color(1, 0, 0), f_lerp);
					// The mood bar is anchored at x = 480 and grows leftward; mood 5,000,000 gives
					// width 176 * 0.5 = 88 drawn from x = 392.
					GUI.DrawTexture(new Rect(480 - 176 * i_mood / 10000000f, 96, 176 * i_mood / 10000000f, 16), t_orangeBar);
					if (profile.b_tutorial) {
						if (new Rect(304, 96, 176, 16).Contains(Event.current.mousePosition) && !b_moodTooltip) {
							mouseCursor.SetTooltip(true, s_moodTooltip);
							b_moodTooltip = true;
						}
						if (!new Rect(304, 96, 176, 16).Contains(Event.current.mousePosition) && b_moodTooltip) {
							mouseCursor.SetTooltip(false, string.Empty);
							b_moodTooltip = false;
						}
					}
					GUI.color = new Color(1, 1, 1);
					// The relax bar is anchored at x = 544 and grows rightward over at most 176
					// pixels.
					GUI.DrawTexture(new Rect(544, 96, 176 * i_relax / 10000000f, 16), t_cyanBar);
					if (profile.b_tutorial) {
						if (new Rect(544, 96, 176, 16).Contains(Event.current.mousePosition) && !b_relaxTooltip) {
							mouseCursor.SetTooltip(true, s_relaxTooltip);
							b_relaxTooltip = true;
						}
						if (!new Rect(544, 96, 176, 16).Contains(Event.current.mousePosition) && b_relaxTooltip) {
							mouseCursor.SetTooltip(false, string.Empty);
							b_relaxTooltip = false;
						}
					}
				}
			}
			// The frame texture is drawn last, so it overlays the name box and bars.
			Graphics.DrawTexture(new Rect(147, 0, 730, 128), t_nameBar);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Plays the grown-up particles, then after one second reloads the current box so the new
	/// record, for example a colt that became a horse, is shown. The menu stays locked meanwhile.
	/// </summary>
	public virtual IEnumerator HorseGrownUp()
	{
		SetEnableMenu(false);
		if (go_grownupParticle != null) {
			go_grownupParticle.BroadcastMessage("StartPlaying", SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(1);
		GetActualHorse();
		SetEnableMenu(true);
	}

	public virtual int GetActualHorse() // Zwraca typ konia i ładuje go do sceny
	{
		var i_type = 0; // Typ konia
		b_description = true;
		b_newHorse = true;
		Destroy(properties.g_horse);
		// Starting from boxIdx - 1 with direction 1 makes the search begin at boxIdx itself: box 5
		// searches from 4 + 1 = 5, reloading the same box if it is occupied.
		i_type = GetNextHorse(properties.boxIdx - 1, 1);
		// Outside the Stable a loaded horse first walks in, and Update reopens the menu when it
		// arrives.
		if (i_type == 1 && profile.currentBuilding != "Stable") {
			b_enableMenu = false;
		}
		go_shopOrStory.SendMessage("Refresh", i_type);
		b_showHorseInfo = false;
		mouseCursor.SetCursor("DefaultCursor_icon");
		properties.o_currentItem.Clear();
		// Any held item is put down, since the horse it was meant for has just been replaced.
		if (properties.go_item != null) {
			properties.go_item.SendMessage("PutDownItem", SendMessageOptions.DontRequireReceiver);
		}
		return i_type;
	}

	public virtual int GetNextHorse(int ai_fromIdx, int ai_direction) // Zwraca typ konia i ładuje go do sceny. Ustawia też index konia
	{ // 0 = no horse, 1 = horse, 2 = no horse with counter, 3 = colt
		var b_flag = true;
		var i_type = 0; // brak konia
		var i_horse = 0;
		var i_counter = 0;
		string[] s_horse = null;
		b_description = true;
		b_showHorseInfo = false;
		if (null != go_coltStone) {
			go_coltStone.SetActive(false);
		}
		if ((bool) go_shopOrStory) {
			go_shopOrStory.SendMessage("SetShopIcon", true, SendMessageOptions.DontRequireReceiver);
		}
		// Slots 1 to 12 form a ring: 13 wraps to 1 and 0 to 12, so stepping back from box 1 lands
		// on box 12.
		i_horse = ai_fromIdx + ai_direction;
		while (b_flag) {
			if (i_horse == 13) {
				i_horse = 1;
			}
			if (i_horse == 0) {
				i_horse = 12;
			}
			// Blank records are skipped and the loop moves on in the same direction.
			if (0 < profile.horsesProperties[i_horse].Length) {
				s_horse = profile.horsesProperties[i_horse].Split(","[0]);
				b_ill = string.Empty != s_horse[8];
				if (profile.currentBuilding == "Stable") {
					// Field 4 is the horse's location; a horse whose location is not Stable gets
					// type 2 with its counter clock and items but no model.
					if (s_horse[4] == "Stable") {
						var s_horseType = s_horse[0];
						if (s_horseType == "Horse") {
							properties.boxIdx = i_horse;
							properties.g_horse = ShowHorse(properties.boxIdx);
							ShowHorseItems();
							i_type = 1;
							b_flag = false;
							go_shopOrStory.SendMessage("SetShop", false);
						} else if (s_horseType == "Colt") {
							properties.boxIdx = i_horse;
							properties.g_horse = ShowHorse(properties.boxIdx);
							ShowHorseItems();
							if (go_coltStone != null) {
								go_coltStone.SetActive(true);
							}
							i_type = 3;
							b_flag = false;
							// Colts show a counter from field 6 and hide the shop icon.
							StartCoroutine_Auto(ShowCounter2(UnityBuiltins.parseInt(s_horse[6])));
							go_shopOrStory.SendMessage("SetShopIcon", false, SendMessageOptions.DontRequireReceiver);
						} else if (s_horseType == "Empty") {
							properties.boxIdx = i_horse;
							Destroy(properties.g_horse);
							properties.g_horse = null;
							i_type = 0;
							b_flag = false;
							go_shopOrStory.SendMessage("SetShop", false);
						}
					} else {
						properties.boxIdx = i_horse;
						StartCoroutine_Auto(ShowCounter2(UnityBuiltins.parseInt(s_horse[6])));
						Destroy(properties.g_horse);
						properties.g_horse = null;
						ShowItems(s_horse[7]);
						i_type = 2;
						b_flag = false;
					}
				} else {
					// Outside the Stable colts are passed over; the search moves to the next slot.
					if (s_horse[0] != "Colt") {
						if (s_horse[4] == "Stable") {
							properties.boxIdx = i_horse;
							properties.g_horse = ShowHorse(properties.boxIdx);
							// The horse just spawned at the start root begins walking in; HorseOut
							// relies on this and starts HorseIn itself only for other types.
							StartCoroutine_Auto(HorseIn());
							ShowHorseItems();
							i_type = 1;
							b_flag = false;
						} else {
							properties.boxIdx = i_horse;
							StartCoroutine_Auto(ShowCounter2(UnityBuiltins.parseInt(s_horse[6])));
							Destroy(properties.g_horse);
							properties.g_horse = null;
							i_type = 2;
							b_flag = false;
						}
					}
				}
			}
			if (go_table != null) {
				// The table is refreshed on every step of the search with the box index as it
				// stands then.
				go_table.SendMessage("Refresh", properties.boxIdx);
			}
			i_horse = i_horse + ai_direction;
			++i_counter;
			// The counter stops after 13 checks, so all twelve slots are visited, the first twice,
			// and the result falls back to type 2.
			if (i_counter == 13) {
				b_flag = false;
				i_type = 2;
			}
		}
		return i_type;
	}

	/// <summary>
	/// Builds the info window text: element 0 is the level line, 1 the translated name, and 2 and 3
	/// are the two stat columns. Elements 4 to 10 hold the level and the raw stats from the record.
	/// Each shown stat is the value with items out of level * 100, so at level 3 a strength of 250
	/// reads "250/300". Intelligence is always out of 100.
	/// </summary>
	public virtual string[] GetHorseDescription(string[] as_horse_var)
	{
		string s_name = null;
		string s_horseInfo = null;
		string s_firstInfo = string.Empty;
		string s_secondInfo = string.Empty;
		string[] s_currentHorse = null;
		var s_dexterity = "0";
		var s_speed = "0";
		var s_stamina = "0";
		var s_reflex = "0";
		var s_intelligence = "0";
		var s_strength = "0";
		var s_level = as_horse_var[11];
		s_name = dictionary.GetWord(as_horse_var[1], profile.language, 2);
		s_horseInfo = dictionary.GetWord("M_Level", profile.language, 2) + ": " + s_level;
		s_currentHorse = properties.GetHorsePropertiesWithItems(as_horse_var);
		s_strength = as_horse_var[15];
		s_firstInfo += dictionary.GetWord("M_Strength", profile.language, 2) + ": " + s_currentHorse[15] + "/" + (UnityBuiltins.parseInt(s_level) * 100) + "\n";
		s_speed = as_horse_var[16];
		s_firstInfo += dictionary.GetWord("M_Speed", profile.language, 2) + ": " + s_currentHorse[16] + "/" + (UnityBuiltins.parseInt(s_level) * 100) + "\n";
		s_stamina = as_horse_var[17];
		s_firstInfo += dictionary.GetWord("M_Stamina", profile.language, 2) + ": " + s_currentHorse[17] + "/" + (UnityBuiltins.parseInt(s_level) * 100) + "\n";
		s_dexterity = as_horse_var[18];
		s_secondInfo += dictionary.GetWord("M_Dexterity", profile.language, 2) + ": " + s_currentHorse[18] + "/" + (UnityBuiltins.parseInt(s_level) * 100) + "\n";
		s_reflex = as_horse_var[19];
		s_secondInfo += dictionary.GetWord("M_Reflex", profile.language, 2) + ": " + s_currentHorse[19] + "/" + (UnityBuiltins.parseInt(s_level) * 100) + "\n";
		s_intelligence = as_horse_var[22];
		s_secondInfo += dictionary.GetWord("M_Intelligence", profile.language, 2) + ": " + s_currentHorse[22] + "/100\n";
		return new string[]{s_horseInfo, s_name, s_firstInfo, s_secondInfo, s_level, s_strength, s_speed, s_stamina, s_dexterity, s_reflex, s_intelligence};
	}

	public virtual GameObject ShowHorse(int ai_horseIdx) // Ładuje i zwraca prefab konia na podstawie profile.horsesProperties[]
	{
		GameObject go_horse = null;
		string[] s_currentHorse = null;
		string[] s_socks = null;
		string s_socksColor = null;
		// Colts use a prefab named by field 3 and every other type shares one prefab, spawned at
		// the start root. The first entry of the item list in field 7 is sent as the socks colour
		// together with the type.
		s_currentHorse = profile.horsesProperties[ai_horseIdx].Split(","[0]);
		if (s_currentHorse[0] == "Colt") {
			go_horse = (GameObject) Instantiate(Resources.Load("Horses/" + s_currentHorse[3] + "_ios"), go_horseRootStart.transform.position, go_horseRootStart.transform.rotation);
		} else {
			go_horse = (GameObject) Instantiate(Resources.Load("Horses/Superhorse_iOS"), go_horseRootStart.transform.position, go_horseRootStart.transform.rotation);
		}
		s_socks = s_currentHorse[7].Split(";"[0]);
		s_socksColor = s_socks[0];
		go_horse.SendMessage("SetHorseMaterial", s_currentHorse[0] + "," + s_socksColor);
		// Setting f_inLerp to 1 arms the walk-in in Update outside the Stable.
		f_inLerp = 1;
		return go_horse;
	}

	public virtual void ShowHorseItems()
	{
		string[] s_currentHorse = null;
		// Skips blank records and records of type Empty, which have no items to show.
		if (profile.horsesProperties[properties.boxIdx] != string.Empty) {
			s_currentHorse = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			if (s_currentHorse[0] != "Empty") {
				ShowItems(s_currentHorse[7]);
			}
		}
	}

	public virtual void ShowItems(string as_items)
	{
		string[] a_items = null;
		var i_item = 0;
		Texture t_texture = null;
		string[] s_currentHorse = null;
		GameObject go_hook = null;
		GameObject go_prefab = null;
		string s_name = null;
		string s_itemNumber = null;
		Object o_prefab = null;
		// Each entry is a hook name followed by a two digit number, for example "Lamp00" hangs on
		// the object "Lamp" under /Inside/InsideBuilding.
		a_items = as_items.Split(";"[0]);
		// Items from the last call are destroyed first, so only the current horse's items remain.
		foreach (GameObject go_item in go_items) {
			if (go_item != null) {
				Destroy(go_item);
			}
		}
		go_items.Clear();
		foreach (string s_item in a_items) {
			go_hook = GameObject.Find("/Inside/InsideBuilding/" + s_item.Substring(0, s_item.Length - 2));
			if (go_hook != null) {
				// Name entries carry no model; their number picks a Henna icon texture for the
				// hook, and the hook's charSheet gets the horse's stats with items.
				if (s_item.StartsWith("Name")) {
					s_itemNumber = s_item.Substring(4, 2);
					t_texture = (Texture) Resources.Load("Icons/Henna" + s_itemNumber + "_icon");
					go_hook.renderer.material.SetTexture("_MainTex", t_texture);
					s_currentHorse = profile.horsesProperties[properties.boxIdx].Split(","[0]);
					((charSheet) go_hook.GetComponent(typeof(charSheet))).SetProperties(properties.GetHorsePropertiesWithItems(s_currentHorse));
				} else {
					s_name = properties.GetItemProperty(s_item, "prefab");
					o_prefab = Resources.Load("Items/" + s_name);
					if (o_prefab != null) {
						go_prefab = (GameObject) Instantiate(o_prefab);
						go_prefab.name = s_item;
						// The prefab is parented to the hook at its local origin with no rotation,
						// so the hook's transform places it.
						go_prefab.transform.parent = go_hook.transform;
						go_prefab.transform.localPosition = new Vector3(0, 0, 0);
						go_prefab.transform.localRotation = Quaternion.identity;
						go_items[i_item] = go_prefab;
					}
				}
			}
			// The index advances for every entry, including ones without a hook or prefab, keeping
			// go_items aligned with entry positions.
			++i_item;
		}
	}

	/// <summary>
	/// Takes GetNextHorse's type code. For 0 (an empty box) it shows default items, hides every
	/// ItemSelect object and enables the box collider; any other code disables the collider.
	/// </summary>
	public virtual void ShowEmptyBoxCollider(int ai_collider)
	{
		GameObject go_select = null;
		if (ai_collider == 0) {
			ShowItems("Blotter00;Feeder00;Lamp00");
			go_select = GameObject.Find("ItemSelect");
			// Find returns only active objects, so deactivating each match lets the loop end once
			// none are left.
			while (go_select != null) {
				go_select.SetActive(false);
				go_select = GameObject.Find("ItemSelect");
			}
			go_boxCollider.SetActive(true);
		} else {
			go_boxCollider.SetActive(false);
		}
	}

	public virtual IEnumerator ChangeHorse(int ai_direction)
	{
		int i_return;
		// Outside the Stable, HorseOut handles the walk out and then the search for the next
		// horse.
		if (profile.currentBuilding != "Stable") {
			if (properties.go_item != null) {
				properties.go_item.SendMessage("PutDownItem", SendMessageOptions.DontRequireReceiver);
			}
			if (go_clock != null) {
				go_clock.SendMessage("Hide", false);
			}
			StartCoroutine_Auto(HorseOut(ai_direction));
		}
		if (profile.currentBuilding == "Stable") {
			if (go_clock != null) {
				go_clock.SendMessage("Hide", false);
			}
			go_horseFade.SendMessage("FadeIn");
			// The one second wait lets the fade cover the screen before the horse is swapped.
			yield return new WaitForSeconds(1);
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentItem.Clear();
			properties.o_currentIcon.Clear();
			Destroy(properties.g_horse);
			i_return = GetNextHorse(properties.boxIdx, ai_direction);
			ShowEmptyBoxCollider(i_return);
			go_shopOrStory.SendMessage("Refresh", i_return);
			// The short wait lets the new horse start before idles are sent to it.
			yield return new WaitForSeconds(0.1f);
			if (properties.g_horse != null) {
				properties.g_horse.SendMessage("RunIdles", true);
			}
			go_horseFade.SendMessage("FadeOut");
			yield return new WaitForSeconds(1);
			// The menu reopens only after the fade-out finishes, so no new change starts mid-fade.
			b_enableMenu = true;
			go_horseFade.SendMessage("FadeOver");
		}
	}

	/// <summary>
	/// Walks the current horse out toward HorseRootEnd over f_time seconds, destroys it, then loads
	/// the next horse in ai_direction. A direction of 0 only walks out and reopens the menu.
	/// </summary>
	public virtual IEnumerator HorseOut(int ai_direction)
	{
		var s_horse_var = new string[] { };
		var f_distance = (float) 0;
		s_horse_var = profile.horsesProperties[properties.boxIdx].Split(","[0]);
		b_enableMenu = false;
		if (profile.currentBuilding == "Gate") {
			go_derby.SetActive(false);
			go_quest.SetActive(false);
		}
		if (properties.g_horse != null) {
			properties.g_horse.SendMessage("RunIdles", false);
			// Setting f_outLerp to 1 starts the walk-out in Update; the wait below is the same
			// f_time, so the destroy happens as the lerp reaches the end root.
			f_outLerp = 1;
			f_distance = Vector3.Distance(go_horseRootEnd.transform.position, go_horseRootCenter.transform.position);
			b_ill = string.Empty != s_horse_var[8];
			if (b_ill) {
				f_time = f_distance / 1f;
			} else {
				f_time = f_distance / 1.6f;
			}
			yield return new WaitForSeconds(f_time);
			Destroy(properties.g_horse);
		}
		if (ai_direction != 0) {
			// Type 1 already started HorseIn inside GetNextHorse; the other types start it here so
			// counters, the shop refresh and the menu unlock still happen.
			if (GetNextHorse(properties.boxIdx, ai_direction) != 1) {
				StartCoroutine_Auto(HorseIn());
			}
		} else {
			b_enableMenu = true;
		}
	}

	public virtual IEnumerator HorseIn()
	{
		int i_return = 0;
		float f_distance;
		UnityScript.Lang.Array s_horseProperties = new UnityScript.Lang.Array();
		if (properties.g_horse != null) {
			// Idles stop during the walk; Update restarts them shortly before arrival.
			properties.g_horse.SendMessage("RunIdles", false);
		}
		s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(","[0]);
		if (go_clock != null) {
			go_clock.SendMessage("Hide", false);
		}
		// Field 6 holds the counter; "0" means no clock is needed.
		if (!s_horseProperties[6].Equals("0")) {
			StartCoroutine_Auto(ShowCounter2(UnityBuiltins.parseInt((string) s_horseProperties[6])));
		}
		go_shopOrStory.SendMessage("Refresh", i_return);
		f_distance = Vector3.Distance(go_horseRootStart.transform.position, go_horseRootCenter.transform.position);
		// b_ill here is the value GetNextHorse set when it read the new record.
		if (b_ill) {
			f_time = f_distance / 1f;
		} else {
			f_time = f_distance / 1.6f;
		}
		// Re-arms Update's arrival handling, which also reopens the menu.
		b_newHorse = true;
		if (properties.g_horse != null) {
			// With no horse there is no walk to wait for, so the menu reopens at once.
			yield return new WaitForSeconds(f_time);
		}
		b_enableMenu = true;
	}

	public virtual IEnumerator ShowCounter2(int ai_counter)
	{
		// Counters of 1 or less and new games get no clock. If a clock was already created, the
		// new one appears after two seconds, and go_clock then refers to it.
		if (!profile.b_newGame && 1 < ai_counter) {
			if (go_clock != null) {
				yield return new WaitForSeconds(2);
			}
			go_clock = (GameObject) Instantiate(Resources.Load("GUI/Clock"));
			go_clock.SendMessage("SetCounter", ai_counter);
		}
	}

	public virtual void ShowCounter()
	{
		var i_counter = 0;
		var s_horse_var = new string[] { };
		// Blank and Empty records keep the counter at 0, so no clock starts; ShowCounter2 also
		// ignores a counter of 1.
		if (!profile.horsesProperties[properties.boxIdx].StartsWith("Empty") && profile.horsesProperties[properties.boxIdx] != string.Empty) {
			s_horse_var = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			i_counter = UnityBuiltins.parseInt(s_horse_var[6]);
		}
		if (0 < i_counter) {
			StartCoroutine_Auto(ShowCounter2(i_counter));
		}
	}

	/// <summary>
	/// HorseGrownUp uses this to lock and unlock the buttons; outside the Stable, Update still
	/// forces them off when there is only one horse.
	/// </summary>
	public virtual void SetEnableMenu(bool ab_value)
	{
		b_enableMenu = ab_value;
	}

}
