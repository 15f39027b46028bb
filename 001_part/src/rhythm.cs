/*
 * Runs a rhythm training round. It spawns rows of arrow and blank prefabs as children of this
 * object, scrolls them along negative z, and scores the results passed to KeyResult. AddCombo
 * builds one combo at a time. Finishing or failing a combo builds the next until the level's combo
 * count is used up, and then an end marker is placed. Animation strings of the form
 * clip,speed,fade drive the horse through SetAnim and also set pull.f_speed. Statistics go to
 * go_training through SendMessage.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using System.Collections;
[Serializable]
public class rhythm
	: MonoBehaviour {
	public GameObject go_training;

	private GameObject go_showInfo;

	private GameObject prof;

	private profile properties;

	private string s_type;

	/// <summary>
	/// AddCombo draws an index from 0 to 3 and maps it to an arrow prefab through these names.
	/// </summary>
	private string[] s_buttons = new string[]
	{
		"up",
		"down",
		"left",
		"right"
	};

	private string[] s_training;

	public float f_buttonLength;

	public int[] i_comboButtonsNumber;

	public int[] i_buttonsMinDistance;

	public int[] i_buttonsMaxDistance;

	public int[] i_comboDistance;

	public float[] f_buttonSpeed;

	public string[] s_baseAnimsC;

	public string[] s_baseAnimsD;

	public string s_wrongAnimC;

	public string s_wrongAnimD;

	public string[] s_comboAnimsC1;

	public string[] s_comboAnimsC2;

	public string[] s_comboAnimsC3;

	public string[] s_comboAnimsC4;

	public string[] s_comboAnimsC5;

	public string[] s_comboAnimsD1;

	public string[] s_comboAnimsD2;

	public string[] s_comboAnimsD3;

	public string[] s_comboAnimsD4;

	public string[] s_comboAnimsD5;

	public GameObject go_leftArrow;

	public GameObject go_rightArrow;

	public GameObject go_upArrow;

	public GameObject go_downArrow;

	public GameObject go_nullArrow;

	private string s_currentAnim;

	private string s_animSave;

	/// <summary>
	/// Objects of the most recent combo only, so DisableComboButtons never touches earlier combos.
	/// </summary>
	private List<GameObject> o_combo = new List<GameObject>();

	private int i_currentLevel;

	private int i_missedButton;

	/// <summary>
	/// A Late, Early, Miss or Wrong result clears this flag, and it decides whether the combo
	/// counts as a success.
	/// </summary>
	private bool b_comboOK = true;

	private int i_comboCounter;

	private int i_comboButtons;

	private int i_level;

	private string s_currentComboId;

	private float f_distance;

	private string s_comboAnim;

	private bool b_firstCombo = true;

	public int[] i_comboNumbers;

	public virtual void Start () {
		this.prof = GameObject.Find("profile");
		this.properties = this.prof.GetComponent<profile>();
		this.go_showInfo = GameObject.Find("ShowInfo");
		this.s_training = this.properties.GetItemProperties(profile.currentTraining);
		// The level read from entry 11 of the item properties indexes every per-level array as
		// level minus one, so level 1 reads element 0.
		this.i_level = UnityBuiltins.parseInt(this.s_training[11]);
		this.i_currentLevel = this.i_level;
		this.s_currentComboId = "Start";
		if (profile.currentTraining.StartsWith("TrainingC")) {
			this.s_animSave = this.s_currentAnim = this.s_baseAnimsC[this.i_level - 1];
			this.s_type = "C";
		}
		if (profile.currentTraining.StartsWith("TrainingD")) {
			this.s_animSave = this.s_currentAnim = this.s_baseAnimsD[this.i_level - 1];
			this.s_type = "D";
		}
		// s_type must already be set here, because GetComboAnim branches on it.
		this.s_comboAnim = this.GetComboAnim(this.s_type);
		this.i_comboCounter = this.i_comboNumbers[this.i_level - 1];
		// Placement starts 10 units ahead of the horse, and AddCombo advances f_distance past each
		// slot it places.
		this.f_distance = this.properties.g_horse.transform.position.z + 10;
		this.AddCombo(0);
	}
	
	public virtual void Update () {
		// Scrolls this object toward negative z at the level's speed per second, carrying every
		// parented slot with it.
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - (this.f_buttonSpeed[this.i_currentLevel - 1] * Time.deltaTime));
		// KeyResult changes s_currentAnim, while SetAnim records in s_animSave what it applied, so
		// each change plays once on the next frame.
		if (this.s_animSave != this.s_currentAnim) {
			this.SetAnim(this.s_currentAnim);
		}
	}
	
	public virtual void AddCombo (int ai_comboIdx) {
		List<GameObject> list = new List<GameObject>();
		GameObject go = null;
		int i_buttonsLeft = default(int);
		int i_gaps = default(int);
		int i_button = default(int);
		int i_lastButton = default(int);
		GameObject go_end = null;
		int i = default(int);
		int j = default(int);
		// The counter drops before building. If i_comboNumbers gives 3, the three builds leave 2,
		// 1 and 0, and their combo ids are 0, 2 and 1. Only the last one places the end marker.
		this.i_comboCounter--;
		// Both values start at -1, so the inner loop draws at least once, and no arrow repeats the
		// one before it.
		i_lastButton = i_button = -1;
		this.go_training.SendMessage("IncComboNumber");
		i_buttonsLeft = this.i_comboButtonsNumber[this.i_currentLevel - 1];
		while (i_buttonsLeft > 0) {
			while (i_lastButton == i_button) {
				i_button = UnityEngine.Random.Range(0, 4);
			}
			i_lastButton = i_button;
			string s_button = this.s_buttons[i_button];
			if (s_button=="up") {
				go = ((GameObject)UnityEngine.Object.Instantiate(this.go_upArrow, new Vector3(0, 3, this.f_distance), Quaternion.identity));
			} else if (s_button=="down") {
				go = ((GameObject)UnityEngine.Object.Instantiate(this.go_downArrow, new Vector3(0, 3, this.f_distance), Quaternion.identity));
			} else if (s_button=="left") {
				go = ((GameObject)UnityEngine.Object.Instantiate(this.go_leftArrow, new Vector3(0, 3, this.f_distance), Quaternion.identity));
			} else if (s_button=="right") {
				go = ((GameObject)UnityEngine.Object.Instantiate(this.go_rightArrow, new Vector3(0, 3, this.f_distance), Quaternion.identity));
			}
			go.SendMessage("SetComboId", ai_comboIdx);
			list.Add(go);
			// Integer Random.Range excludes its upper bound, hence the +1. With a minimum of 1 and
			// a maximum of 3, each button gets 1 to 3 blank slots.
			i_gaps = UnityEngine.Random.Range(this.i_buttonsMinDistance[this.i_level - 1], this.i_buttonsMaxDistance[this.i_level - 1] + 1);
			for (i = 0; i < i_gaps; i++) {
				go = ((GameObject)UnityEngine.Object.Instantiate(this.go_nullArrow, new Vector3(0, 3, this.f_distance), Quaternion.identity));
				go.SendMessage("SetComboId", ai_comboIdx);
				list.Add(go);
			}
			i_buttonsLeft--;
			if (i_buttonsLeft == 0) {
				i_gaps = this.i_comboDistance[this.i_level - 1];
				for (i = 0; i < i_gaps; i++) {
					go = ((GameObject)UnityEngine.Object.Instantiate(this.go_nullArrow, new Vector3(0, 3, this.f_distance), Quaternion.identity));
					go.SendMessage("SetComboId", ai_comboIdx);
					list.Add(go);
				}
			}
		}
		// Lays the slots end to end, each f_buttonLength long, under this scrolling object. For
		// example, 3 buttons with 2 blanks each plus a combo gap of 4 make 13 slots, advancing
		// f_distance by 13 × f_buttonLength.
		j = 0;
		while (j < list.Count) {
			list[j].transform.position = new Vector3(list[j].transform.position.x, list[j].transform.position.y, this.f_distance);
			list[j].transform.parent = this.transform;
			list[j].SendMessage("SetLength", this.f_buttonLength);
			this.f_distance += this.f_buttonLength;
			j++;
		}
		this.o_combo = list;
		// When no combos remain, the TrainingEnd prefab for this type goes right after the last
		// slot.
		if (this.i_comboCounter == 0) {
			go_end = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Training/TrainingEnd" + this.s_type)));
			go_end.transform.parent = this.transform;
			go_end.transform.position = new Vector3(0, 0, this.f_distance);
			go_end.transform.rotation = Quaternion.identity;
		}
	}
	
	/// <summary>
	/// Index 0 of as_keyResult holds the result name, and index 1 holds the combo id.
	/// </summary>
	public virtual void KeyResult (string[] as_keyResult) {
		this.go_training.SendMessage("IncKeyNumber");
		this.i_comboButtons++;
		// A new combo id closes the previous combo, which is credited if nothing failed it. The
		// initial "Start" id has no combo to close.
		if (this.s_currentComboId != as_keyResult[1]) {
			if (this.s_currentComboId != "Start") {
				if (this.b_comboOK) {
					this.go_training.SendMessage("IncSuccessCombo");
				}
				this.b_comboOK = true;
				this.s_comboAnim = this.GetComboAnim(this.s_type);
			}
			this.s_currentComboId = as_keyResult[1];
		}
		this.go_training.SendMessage("BonusCount", as_keyResult[0]);
		string s_result = as_keyResult[0];
		// On the very first key the combo animation is applied at once. Later, Update applies it
		// on the next frame.
		if (s_result=="Perfect") {
			this.go_training.SendMessage("IncSuccessKey", 3);
			if (this.i_comboButtons != 0) {
				this.s_currentAnim = this.s_comboAnim;
			}
			if (this.b_firstCombo) {
				this.SetAnim(this.s_currentAnim);
			}
		} else if (s_result=="Good") {
			this.go_training.SendMessage("IncSuccessKey", 4);
			if (this.i_comboButtons != 0) {
				this.s_currentAnim = this.s_comboAnim;
			}
			if (this.b_firstCombo) {
				this.SetAnim(this.s_currentAnim);
			}
		} else if (s_result=="Late") {
			// Every failure switches to the wrong animation, marks the combo failed and disables
			// its remaining slots. It also sets i_comboButtons to the full count, so the check
			// below ends the combo at once.
			this.go_training.SendMessage("IncSuccessKey", 5);
			this.IncMissedButton();
			if (this.s_type=="C") {
				this.s_currentAnim = this.s_wrongAnimC;
			}
			if (this.s_type=="D") {
				this.s_currentAnim = this.s_wrongAnimD;
			}
			this.b_comboOK = false;
			this.DisableComboButtons();
			this.i_comboButtons = this.i_comboButtonsNumber[this.i_currentLevel - 1];
		} else if (s_result=="Early") {
			this.go_training.SendMessage("IncSuccessKey", 0);
			this.IncMissedButton();
			if (this.s_type=="C") {
				this.s_currentAnim = this.s_wrongAnimC;
			}
			if (this.s_type=="D") {
				this.s_currentAnim = this.s_wrongAnimD;
			}
			this.b_comboOK = false;
			this.DisableComboButtons();
			this.i_comboButtons = this.i_comboButtonsNumber[this.i_currentLevel - 1];
		} else if (s_result=="Miss") {
			this.IncMissedButton();
			if (this.s_type=="C") {
				this.s_currentAnim = this.s_wrongAnimC;
			}
			if (this.s_type=="D") {
				this.s_currentAnim = this.s_wrongAnimD;
			}
			this.b_comboOK = false;
			this.DisableComboButtons();
			this.i_comboButtons = this.i_comboButtonsNumber[this.i_currentLevel - 1];
		} else if (s_result=="Wrong") {
			this.go_training.SendMessage("IncSuccessKey", 6);
			if (this.s_type=="C") {
				this.s_currentAnim = this.s_wrongAnimC;
			}
			if (this.s_type=="D") {
				this.s_currentAnim = this.s_wrongAnimD;
			}
			this.b_comboOK = false;
			this.DisableComboButtons();
			this.i_comboButtons = this.i_comboButtonsNumber[this.i_currentLevel - 1];
		}
		// At the end of a combo, a success returns to the base animation while a failure keeps the
		// wrong one. A fresh combo animation is drawn, and the next combo is built while any
		// remain.
		if (this.i_comboButtons == this.i_comboButtonsNumber[this.i_currentLevel - 1]) {
			this.i_comboButtons = 0;
			if (this.s_type=="C"&this.b_comboOK) {
				this.s_currentAnim = this.s_baseAnimsC[this.i_level - 1];
			}
			if (this.s_type=="D"&this.b_comboOK) {
				this.s_currentAnim = this.s_baseAnimsD[this.i_level - 1];
			}
			this.s_comboAnim = this.GetComboAnim(this.s_type);
			if (this.i_comboCounter > 0) {
				this.AddCombo(this.i_comboCounter);
			}
		}
		this.b_firstCombo = false;
	}

	public virtual void ApplyAnimation (string[] as_animations) {
		this.go_training.SendMessage("ApplyAnimation", as_animations, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// KeyResult credits a combo only when the next combo's first key arrives, so the last combo is
	/// credited here.
	/// </summary>
	public virtual void EndTraining () {
		if (this.b_comboOK) {
			this.go_training.SendMessage("IncSuccessCombo");
		}
		this.go_training.SendMessage("EndTraining", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void DisableComboButtons () {
		// After a failure, placement restarts 10 units ahead of the horse, so the next combo
		// appears just in front of it rather than after the abandoned slots.
		this.f_distance = this.properties.g_horse.transform.position.z + 10;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.o_combo);
		while (enumerator.MoveNext()) {
			GameObject o = (GameObject)RuntimeServices.Coerce(enumerator.Current, typeof(GameObject));
			if (o != null && o.activeInHierarchy) {
				o.SendMessage("Disable");
				UnityRuntimeServices.Update(enumerator, o);
			}
		}
	}
	
	public virtual void IncMissedButton () {
		this.i_missedButton++;
	}
	
	public virtual void IncKeyNumber () {
		this.go_training.SendMessage("IncKeyNumber");
	}
	
	/// <summary>
	/// Draws a random entry from the array chosen by s_type and i_level. Levels outside 1–5 return
	/// null.
	/// </summary>
	public virtual string GetComboAnim (string as_type) {
		string s = null;
		if (this.s_type=="C") {
			int i = this.i_level;
			if (i==1) {
				s = this.s_comboAnimsC1[UnityEngine.Random.Range(0, this.s_comboAnimsC1.Length)];
			} else if (i==2) {
				s = this.s_comboAnimsC2[UnityEngine.Random.Range(0, this.s_comboAnimsC2.Length)];
			} else if (i==3) {
				s = this.s_comboAnimsC3[UnityEngine.Random.Range(0, this.s_comboAnimsC3.Length)];
			} else if (i==4) {
				s = this.s_comboAnimsC4[UnityEngine.Random.Range(0, this.s_comboAnimsC4.Length)];
			} else if (i==5) {
				s = this.s_comboAnimsC5[UnityEngine.Random.Range(0, this.s_comboAnimsC5.Length)];
			}
		}
		if (this.s_type=="D") {
			int i = this.i_level;
			if (i==1) {
				s = this.s_comboAnimsD1[UnityEngine.Random.Range(0, this.s_comboAnimsD1.Length)];
			} else if (i==2) {
				s = this.s_comboAnimsD2[UnityEngine.Random.Range(0, this.s_comboAnimsD2.Length)];
			} else if (i==3) {
				s = this.s_comboAnimsD3[UnityEngine.Random.Range(0, this.s_comboAnimsD3.Length)];
			} else if (i==4) {
				s = this.s_comboAnimsD4[UnityEngine.Random.Range(0, this.s_comboAnimsD4.Length)];
			} else if (i==5) {
				s = this.s_comboAnimsD5[UnityEngine.Random.Range(0, this.s_comboAnimsD5.Length)];
			}
		}
		return s;
	}
	
	/// <summary>
	/// For example, "Trot,1.5,0.3" crossfades to Trot over 0.3 seconds and sets pull.f_speed to
	/// 1.5.
	/// </summary>
	public virtual void SetAnim (string as_anim) {
		string[] anim = null;
		this.s_animSave = as_anim;
		anim = as_anim.Split(","[0]);
		this.properties.g_horse.animation.CrossFade(anim[0], this.ConvertFloat(anim[2]));
		pull.f_speed = this.ConvertFloat(anim[1]);
	}
	
	/// <summary>
	/// Parses the whole and fractional parts separately. "2.75" gives 2 + 75 / 10² = 2.75, and a
	/// string without a dot is parsed whole.
	/// </summary>
	public virtual float ConvertFloat (string as_string) {
		string[] parts = new string[]
		{
			string.Empty,
			string.Empty
		};
		int i = default(int);
		float f = default(float);
		parts = as_string.Split("."[0]);
		if (parts.Length == 1) {
			f = UnityBuiltins.parseFloat(parts[0]);
		} else {
			f = UnityBuiltins.parseFloat(parts[0]);
			i = parts[1].Length;
			f += UnityBuiltins.parseFloat(parts[1]) / Mathf.Pow(10, i);
		}
		return f;
	}
	
	public virtual void Main () {
	}
	
}
