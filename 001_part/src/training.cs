/*
 * Runs one horse training session in a Unity scene. Start lays out a random ground strip and
 * places the current horse with rigging for its training type; outside tutorial mode,
 * StartTraining then builds the course and shows a fading "get ready" banner. The horse's moves
 * come from inspector string arrays, chained with Invoke, while message-style handlers such as
 * IncSuccessKey, BonusCount and the Collected methods update counters and inventory. EndTraining
 * turns the seven hit counters into five tallies, which Update counts down into a score and a
 * grade; EndTraining2 scales the training's stat gains by that score, writes the horse record back
 * and loads the Corral level. Escape or the quit button pauses time and asks the Tutorial object
 * for a yes/no prompt, and SetAnswer acts on the reply.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class training : MonoBehaviour {

	// Windows Properties
	private string s_windowLabel;
	private Texture t_character;
	
	// Textures
	public Texture t_windowIcon;
	public Texture t_horizontalBar;
	
	/// <summary>
	/// Grade stamp picked in Update from the combo steps; it stays null until then, and the result
	/// window skips drawing it while it is null.
	/// </summary>
	private Texture t_seal;
	
	// Local variables
	private string s_boo;
	private string s_early;
	private string s_late;
	private string s_good;
	private string s_perfect;
	
	/// <summary>
	/// True until the result window's OK button is pressed. While true, Update runs one tally step
	/// per 0.2 s and EndTraining2 waits up to about three seconds; once false, the interval is
	/// never reset, so a tally step runs every frame and the wait ends.
	/// </summary>
	private bool b_counterWait = true;
	
	/// <summary>
	/// A flat 0.1 added to the final result when the weather's superHorseType equals the horse's
	/// type field, otherwise 0.
	/// </summary>
	private float f_weatherMultiplier;
	
	private string s_finish;
	private string s_getReady;
	
	public GameObject go_rhythm;
	
	// Training Blocks Properties
	public int i_trainingA01MinDistance;
	public int i_trainingA01MaxDistance;
	public int i_trainingA02MinDistance;
	public int i_trainingA02MaxDistance;
	public int i_trainingA03MinDistance;
	public int i_trainingA03MaxDistance;
	public int i_trainingA04MinDistance;
	public int i_trainingA04MaxDistance;
	public int i_trainingA05MinDistance;
	public int i_trainingA05MaxDistance;
	
	public int i_trainingB01MinDistance;
	public int i_trainingB01MaxDistance;
	public int i_trainingB02MinDistance;
	public int i_trainingB02MaxDistance;
	public int i_trainingB03MinDistance;
	public int i_trainingB03MaxDistance;
	public int i_trainingB04MinDistance;
	public int i_trainingB04MaxDistance;
	public int i_trainingB05MinDistance;
	public int i_trainingB05MaxDistance;
	
	/// <summary>
	/// Animation steps for each training, each written as "clip,speed,fade": a clip name on the
	/// horse's Animation, a value written to pull.f_speed, and a crossfade time, with both numbers
	/// read by ConvertFloat.
	/// </summary>
	public string[] s_trainingA01Anim;
	public string[] s_trainingA02Anim;
	public string[] s_trainingA03Anim;
	public string[] s_trainingA04Anim;
	public string[] s_trainingA05Anim;
	
	public string[] s_trainingB01Anim;
	public string[] s_trainingB02Anim;
	public string[] s_trainingB03Anim;
	public string[] s_trainingB04Anim;
	public string[] s_trainingB05Anim;
	
	public string[] s_trainingC01Anim;
	public string[] s_trainingC02Anim;
	public string[] s_trainingC03Anim;
	public string[] s_trainingC04Anim;
	public string[] s_trainingC05Anim;
	
	public string[] s_trainingD01Anim;
	public string[] s_trainingD02Anim;
	public string[] s_trainingD03Anim;
	public string[] s_trainingD04Anim;
	public string[] s_trainingD05Anim;
	
	public Texture t_getReady;
	public Texture t_finish;
	public Texture t_early;
	public Texture t_good;
	public Texture t_perfect;
	public Texture t_late;
	public Texture t_boo;
	public GUISkin skin;
	public GameObject pf_buttonResult;
	
	private string s_leaveLabel;
	
	private GameObject go_showInfo;
	
	// Training properties
	
	private GameObject go_tutorial;

	/// <summary>
	/// Four ground prefab names chosen by training letter in Start; the ground loop indexes them 0
	/// to 3.
	/// </summary>
	private string[] s_grounds;
	
	private GameObject go_levelLoader;
		
	/// <summary>
	/// Hit counters by result index 0 to 6, filled by IncSuccessKey; EndTraining folds 6 into boo,
	/// 0 into early, 5 into late, 1 and 4 into good, and 2 and 3 into perfect.
	/// </summary>
	private int[] i_keyPressed;
	
	private string s_lastResult;
	
	
	/// <summary>
	/// Combos reported through IncSuccessCombo; together with i_comboNumber it sets the combo bonus
	/// and the grade.
	/// </summary>
	private int i_successCombos = 0;
	
	/// <summary>
	/// Length of the current run of consecutive Perfect results, kept by BonusCount.
	/// </summary>
	private int i_bonusCounter = 0;
	
	/// <summary>
	/// Tallies shown in the result window; Update counts them down to zero and adds to f_result for
	/// each good and perfect.
	/// </summary>
	private int i_boo = 0;
	private int i_late = 0;
	private int i_early = 0;
	private int i_good = 0;
	private int i_perfect = 0;
	
	/// <summary>
	/// Combo and key totals that Update uses as divisors when scoring.
	/// </summary>
	private int i_comboNumber = 0;
	private int i_keyNumber = 0;
	
	/// <summary>
	/// Seconds since the last tally step; Update adds the frame time to it every frame.
	/// </summary>
	private float f_interval;
	/// <summary>
	/// Score from key hits only, reaching 1 when every key is perfect; it is shown as a truncated
	/// percent and compared with 0.8 in EndTraining2.
	/// </summary>
	private float f_result = 0.0f;
	
	private bool b_countResult = false;
	
	private bool b_showTrainingResult = false;
	
	/// <summary>
	/// Starts true, but with f_bonusAlpha at 0 the label stays invisible until StartTraining begins
	/// the fade.
	/// </summary>
	private bool b_getReady = true;
	
	private bool b_finish = false;
	
	/// <summary>
	/// Gates both the Escape key and the quit button. It is set once the get-ready banner clears,
	/// and cleared during the quit prompt and at the finish.
	/// </summary>
	private bool b_escapeEnabled = false;		
	
	/// <summary>
	/// Level read from training property 11; it serves as a 1-based index into the per-level block
	/// counts and goes into block and sled prefab names.
	/// </summary>
	private int i_level;
	
	public AudioClip ac_good;
	public AudioClip ac_bad;
	public AudioClip ac_finish;
	
	/// <summary>
	/// Queue of remaining animation steps; PlayNextAnim takes them from the front.
	/// </summary>
	private UnityScript.Lang.Array s_anims = new UnityScript.Lang.Array();
	
	private string[] s_training;
	
	/// <summary>
	/// Alpha and fade direction shared by the get-ready and finish banners: 1 fades toward full, -1
	/// fades toward 0, and 0 leaves the alpha unchanged.
	/// </summary>
	private float f_bonusAlpha = 0.0f;
	private int i_bonusFadeDirection = 0;
	private float[] f_alphaSave;
	
	private string s_blockName;
	
	// Profile properties
	
	private GameObject go_horsePosition;
		
	private profile properties;
	
	private GameObject prof;
	
	private bool b_showInfo = false;
	
	/// <summary>
	/// GUI area size: the screen size, or the size from global when screen scaling is on.
	/// </summary>
	private int i_width;
	private int i_height;
		
	/// <summary>
	/// Sets up the scene once, then starts the run unless tutorial mode is on; the one-second wait
	/// comes before any scene lookups or spawns.
	/// </summary>
	IEnumerator Start ()
	{
		i_width = Screen.width;
		i_height = Screen.height;
		
		if(global.b_screenScaleMod)
		{
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		
		s_leaveLabel = dictionary.GetWord("M_QuitBtn", profile.language, 2);
		
		go_showInfo = GameObject.Find("ShowInfo");
		
		yield return new WaitForSeconds(1);
		
		if(profile.currentTraining.StartsWith("TrainingA"))
			s_grounds = new string[] {"TrainingAGround01_iOS","TrainingAGround02_iOS","TrainingAGround03_iOS","TrainingAGround04_iOS"};
	
		if(profile.currentTraining.StartsWith("TrainingB"))
			s_grounds = new string[] {"TrainingBGround01_iOS","TrainingBGround02_iOS","TrainingBGround03_iOS","TrainingBGround04_iOS"};
	
		if(profile.currentTraining.StartsWith("TrainingC"))
			s_grounds = new string[] {"TrainingAGround01_iOS","TrainingAGround02_iOS","TrainingAGround03_iOS","TrainingAGround04_iOS"};
		
		if(profile.currentTraining.StartsWith("TrainingD"))
			s_grounds = new string[] {"TrainingAGround01_iOS","TrainingAGround02_iOS","TrainingAGround03_iOS","TrainingAGround04_iOS"};

		go_tutorial = GameObject.Find("Tutorial");
		
		go_levelLoader = GameObject.Find("LevelLoader");
		
		prof = GameObject.Find("profile");
		
		properties = (profile)prof.GetComponent(typeof(profile));
		
		profile.b_ready = true;
		
		i_keyPressed = new int[7];
		i_successCombos = 0;
		
		if(profile.currentTraining != string.Empty)
		{
			
			int i_lastIdx = -1;
			int i_idx = -1;
		
			// GROUND
			for( int i=0; i < 18; i++ )
			{
				while(i_idx == i_lastIdx)
					i_idx = Random.Range(0,4);
			
				GameObject go_ground = Instantiate(Resources.Load("Training/"+s_grounds[i_idx])) as GameObject;
				Vector3 v_groundPos = go_ground.transform.position; v_groundPos.z = i*24-12; go_ground.transform.position = v_groundPos;
				i_lastIdx = i_idx;
			}

			// Horse record for the selected box, comma-separated. Field 1 is matched against the
			// weather's superHorseType and names the scene object the horse is parented to; field
			// 7 is a semicolon list whose first entry becomes the material gene.
			string[] s_horse_var = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			
			properties.g_horse = Instantiate(Resources.Load("Horses/Superhorse_iOS"), new Vector3(0,0,-18), Quaternion.identity) as GameObject;
			
			properties.g_horse.SendMessage("SetIdle", false);
			
			string s_weatherHorseType = properties.GetItemProperty(profile.s_weather, "superHorseType");
			
			f_weatherMultiplier = (s_weatherHorseType == s_horse_var[1])?0.1f:0;

			string[] s_tmp = s_horse_var[7].Split(";"[0]);
		
			string s_gene = s_tmp[0];
			
			properties.g_horse.SendMessage("SetHorseMaterial", "Horse,"+s_gene);
			
			go_horsePosition = GameObject.Find(s_horse_var[1]);
	
			// Parenting and then zeroing the local position and rotation puts the horse exactly on
			// its type's marker object.
			properties.g_horse.transform.parent = go_horsePosition.transform;

			properties.g_horse.transform.localPosition = new Vector3(0,0,0);
			
			properties.g_horse.transform.localRotation = Quaternion.identity;
		
		
			// Item properties of the current training: index 11 is parsed as the level here, and
			// indexes 15 to 19 are the stat values that EndTraining2 scales.
			s_training = properties.GetItemProperties(profile.currentTraining);
			i_level = int.Parse(s_training[11]);
		
			// A and B trainings make the spine root a kinematic rigidbody with gravity off.
			if(profile.currentTraining.StartsWith("TrainingA") || profile.currentTraining.StartsWith("TrainingB"))
			{
		
				// Add RigidBody to spine root
				GameObject go_spine = GameObject.Find("SpineRoot");
				Rigidbody r_spine = go_spine.AddComponent("Rigidbody") as Rigidbody;
	
				r_spine.useGravity = false;
				r_spine.isKinematic = true;
			}
			
			// C trainings attach a level-specific sled under the horse marker and join the harness
			// hinge to a kinematic chest rigidbody.
			if(profile.currentTraining.StartsWith("TrainingC"))
			{
			
				Vector3 v_position = new Vector3(0,0.96f,0.42f);
		
				GameObject go_sled = Instantiate(Resources.Load("Training/TrainingCSled"+s_training[11]), v_position, Quaternion.identity) as GameObject;
		
				go_sled.transform.parent = go_horsePosition.transform;
			
				// Adds the marker's world z to the sled's world z after parenting, which shifts
				// the sled forward by the marker's offset.
				float f_z = go_sled.transform.position.z +  go_horsePosition.transform.position.z;
				Vector3 v_zPos = go_sled.transform.position;v_zPos.z = f_z; go_sled.transform.position = v_zPos;
			
				GameObject go_harness = GameObject.Find("Ham_bone");
				GameObject go_chest = GameObject.Find("ChestEffector");
		
				Rigidbody r_chest = go_chest.AddComponent("Rigidbody") as Rigidbody;
	
				r_chest.useGravity = false;
				r_chest.isKinematic = true;
		
				go_chest.AddComponent("HingeJoint");
				go_chest.hingeJoint.axis = Vector3.zero;
				go_chest.hingeJoint.useLimits = true;
		
				go_harness.hingeJoint.connectedBody = r_chest;
			}
			
			if(profile.currentTraining.StartsWith("TrainingD"))
			{
				
			}
		}
		
		// The portrait is loaded only in hi-res mode, which is also the only mode that draws the
		// result window.
		if(profile.b_hiRes)
			if(profile.s_character == "Girl")
				t_character = Resources.Load("GUI/Kamilla-window") as Texture;
			else
				t_character = Resources.Load("GUI/Milan-window") as Texture;
			
		s_windowLabel = dictionary.GetWord("M_TrainingResult", profile.language, 2);
		s_boo = dictionary.GetWord("M_Boo", profile.language, 2);
		s_early = dictionary.GetWord("M_Early", profile.language, 2);
		s_late = dictionary.GetWord("M_Late", profile.language, 2);
		s_good = dictionary.GetWord("M_Good", profile.language, 2);
		s_perfect = dictionary.GetWord("M_Perfect", profile.language, 2);
		
		s_finish = dictionary.GetWord("M_Finish", profile.language, 2);
		s_getReady = dictionary.GetWord("M_GetReady", profile.language, 2);
		
		// In tutorial mode nothing here starts the run.
		if(!profile.b_tutorial)
			StartCoroutine(StartTraining()); 	
	}

	/// <summary>
	/// Starts the course builder for the training letter, then runs the get-ready banner: wait 2 s,
	/// fade in over 1.5 s, fade out over 1.5 s. That 5 s total matches the builders' 5 s wait
	/// before the horse's animation starts, and quitting is allowed only afterwards.
	/// </summary>
	IEnumerator StartTraining ()
	{
		if(profile.currentTraining.StartsWith("TrainingA") || profile.currentTraining.StartsWith("TrainingB"))
			StartCoroutine(BuildTrainingBlocks(profile.currentTraining));
	
		if(profile.currentTraining.StartsWith("TrainingC"))
			StartCoroutine(BuildTrainingC(profile.currentTraining));
	
		if(profile.currentTraining.StartsWith("TrainingD"))
			StartCoroutine(BuildTrainingD(profile.currentTraining));
			
		// Ready message
		yield return new WaitForSeconds(2);
		
		f_bonusAlpha = 0;
		i_bonusFadeDirection = 1;
		b_getReady = true;
		
		yield return new WaitForSeconds(1.5f);
		
		i_bonusFadeDirection = -1;
		
		yield return new WaitForSeconds(1.5f);
				
		b_getReady = false;
		
		b_escapeEnabled = true; 
	}
	
	void Update ()
	{
		if(Input.GetKeyDown("escape") && b_escapeEnabled)
			BtnEsc();
		
		f_interval += Time.deltaTime;
		
		// Each tally step removes one unit from the first non-empty tally, in the order boo,
		// early, late, good, perfect. A good adds 0.8 of one key's share and a perfect adds 1.0:
		// 50 keys with 10 good and 40 perfect give 10 × 0.016 + 40 × 0.02 = 0.96.
		if(b_countResult && f_interval >= 0.2f)
		{
			if(b_counterWait)
				f_interval = 0;
			
			if(i_boo > 0)
				i_boo--;
			else if (i_early > 0) 
				i_early--;
			else if (i_late > 0)
				i_late--;
			else if (i_good > 0)
			{
				i_good--;
				f_result = f_result + 0.8f / i_keyNumber;
			}
			else if (i_perfect > 0)
			{
				i_perfect--;
				f_result = f_result + 1.0f / i_keyNumber;					
			}
			else
			{
				// Combo bonus per successful combo, 0.5 / i_comboNumber, so all combos succeeding
				// adds 0.5.
				float f_combo = 50.0f / i_comboNumber / 100.0f; // X of Combo for global multiplyer
				
				float f_step = f_combo * i_successCombos;
				
				int i_multiply = 0; // S multiplyer
				// Counts whole 0.0833 steps in the combo bonus to pick the grade: 20 combos with
				// 10 successes give 0.25, which is three steps and grade C; the full 0.5 gives six
				// steps and grade A.
				while(f_step >= 0.0833f)
				{
					f_step = f_step - 0.0833f;
					i_multiply++;	
				} 
				
				// A count above six matches no case and leaves t_seal as it was.
				switch(i_multiply)
				{
					case 0:
						t_seal = Resources.Load("GUI/F") as Texture;
					break;
					case 1:
						t_seal = Resources.Load("GUI/E") as Texture;
					break;
					case 2:
						t_seal = Resources.Load("GUI/D") as Texture;
					break;
					case 3:
						t_seal = Resources.Load("GUI/C") as Texture;
					break;
					case 4:
						t_seal = Resources.Load("GUI/B") as Texture;
					break;
					case 5:
						t_seal = Resources.Load("GUI/A") as Texture;
					break;
					case 6:
						t_seal = Resources.Load("GUI/A") as Texture;
					break;
				}
			
				b_countResult = false;
				// Final value is key score plus combo bonus plus weather bonus, for example 0.96 +
				// 0.25 + 0.1 = 1.31.
				StartCoroutine(EndTraining2(f_result + f_combo * i_successCombos + f_weatherMultiplier));
				
			}
		}
		
	}
	
	void OnGUI()
	{
		GUI.skin = skin;
			
		// Scaling around the top-left corner lets every rect below use the i_width by i_height
		// coordinate space.
		if(global.b_screenScaleMod)
			GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale,global.f_screenScale), new Vector2(0,0));
		
		if(b_escapeEnabled)
		{
			GUI.BeginGroup( new Rect( 7, 7, 180, 80));
			GUI.Box(new Rect( 0,0,180,80), "", "boxRedLite02");
			if(GUI.Button( new Rect(0,0,180,80), s_leaveLabel, "label40YellowCenter" ) ) BtnEsc();
			GUI.EndGroup();	
		}
		
		if(b_getReady)
		{
			f_alphaSave = guiGlobal.AlphaSave();
		
			guiGlobal.SetAlpha(f_bonusAlpha);
		
			// Fade gets the direction, the target alpha, the current alpha and 1.5, the same span
			// as the waits in StartTraining.
			if(i_bonusFadeDirection == 1)
				f_bonusAlpha = guiGlobal.Fade(i_bonusFadeDirection, 1, f_bonusAlpha, 1.5f);
		
			if(i_bonusFadeDirection == -1)
				f_bonusAlpha = guiGlobal.Fade(i_bonusFadeDirection, 0, f_bonusAlpha, 1.5f);
		
			// Centers the label by its measured width, padded with five spaces on each side.
			int i_labelLength = (int)GUI.skin.GetStyle("label40YellowTraining").CalcSize(new GUIContent("     "+s_getReady+"     ")).x;
		
			GUI.Label( new Rect(i_width/2-i_labelLength/2, i_height / 2 - 200, i_labelLength, 75), s_getReady, "label40YellowTraining");
			
			guiGlobal.AlphaRestore(f_alphaSave);
		}
	
		// Train Result
		if(b_showTrainingResult && profile.b_hiRes)
		{
			 GUI.BeginGroup( new Rect( i_width / 2 - 320, i_height / 2 - 320,  640, 610));
			
			GUI.Box( new Rect( 0, 180, 640, 430 ), "", "boxGreenNoAlpha");
			
			GUI.Label( new Rect( 255, 155, 340, 70), s_windowLabel, "labelUpgrade40YellowCenterFrame");
			
			Graphics.DrawTexture( new Rect(360,215,256,256), t_windowIcon);
			
			if(t_seal != null)
				Graphics.DrawTexture( new Rect(450,365,128,128), t_seal);

			Graphics.DrawTexture( new Rect(0,0,256,256), t_character);
			
			GUI.Label( new Rect( 77, 246, 400, 250 ), s_boo+"\n"+s_early+"\n"+s_late+"\n"+s_good+"\n"+s_perfect, "labelUpgrade40Yellow");
			GUI.Label( new Rect( 235, 246, 100, 250 ), string.Empty+i_boo+"\n"+i_early+"\n"+i_late+"\n"+i_good+"\n"+i_perfect, "labelUpgrade40RedRight");
			
			Graphics.DrawTexture( new Rect(45, 505, 550, 2), t_horizontalBar);
			
			GUI.Label( new Rect( 95, 471, 200, 150), string.Empty+(int)(f_result*100)+" %", "labelUpgrade60YellowCenter");
			
			// OK closes the window and clears b_counterWait, which speeds the tally up to one step
			// per frame and ends EndTraining2's wait.
			if( GUI.Button( new Rect( 515, 520, 64, 64 ), "", "buttonOK" ) )
			{
				profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
				
				b_showTrainingResult = false;
				
				b_counterWait = false;
			}
			
			GUI.EndGroup();
		}
		
		// Finish banner, using the same alpha fields as the get-ready banner with a fade span of
		// 1.
		if(b_finish)
		{
			f_alphaSave = guiGlobal.AlphaSave();
		
			guiGlobal.SetAlpha(f_bonusAlpha);
		
			if(i_bonusFadeDirection == 1)
				f_bonusAlpha = guiGlobal.Fade(i_bonusFadeDirection, 1, f_bonusAlpha, 1);
		
			if(i_bonusFadeDirection == -1)
				f_bonusAlpha = guiGlobal.Fade(i_bonusFadeDirection, 0, f_bonusAlpha, 1);
		
			int i_labelLength = (int)GUI.skin.GetStyle("label40YellowTraining").CalcSize(new GUIContent("     "+s_finish+"     ")).x;
		
			GUI.Label( new Rect(i_width/2-i_labelLength/2, i_height / 2 - 200, i_labelLength, 75), s_finish, "label40YellowTraining");
			
			guiGlobal.AlphaRestore(f_alphaSave);
		}
	}		

	/// <summary>
	/// Setting time scale to 0 pauses the game, including WaitForSeconds and Invoke timers. It then
	/// asks the Tutorial object for a yes/no prompt and registers this object with it; SetAnswer
	/// handles the answer.
	/// </summary>
	void BtnEsc()
	{
		b_escapeEnabled = false;
		profile.b_ready = false;
		Time.timeScale = 0.0f;
		go_tutorial.SendMessage("InitYesNo", dictionary.GetWord("M_QuitTraining", profile.language, 3));
		go_tutorial.SendMessage("RegisterCaller", gameObject);
	}
	
	/// <summary>
	/// Plays the good sound for Good and Perfect and the bad sound for the rest, with Wrong and
	/// Miss both showing the boo text, then spawns a result label prefab carrying the localized
	/// text. An unrecognized string plays nothing new and sends a null text.
	/// </summary>
	void ShowKeyResult(string as_text)
	{
		GameObject go = null;
		
		Texture t_tmp = null;
		string s_tmp = null;
				
		audio.volume = profile.f_soundVolume;

		switch(as_text)
		{
			case "Early":
				t_tmp = t_early;
				s_tmp = s_early;
				audio.clip = ac_bad;
				audio.Play();
			break;
			case "Good":
				t_tmp = t_good;
				s_tmp = s_good;
				audio.clip = ac_good;
				audio.Play();
			break;
			case "Perfect":
				t_tmp = t_perfect;
				s_tmp = s_perfect;
				audio.clip = ac_good;
				audio.Play();
			break;
			case "Late":
				t_tmp = t_late;
				s_tmp = s_late;
				audio.clip = ac_bad;
				audio.Play();
			break;				
			case "Wrong":
				t_tmp = t_boo;
				s_tmp = s_boo;
				audio.clip = ac_bad;
				audio.Play();
			break;
			case "Miss":
				t_tmp = t_boo;
				s_tmp = s_boo;
				audio.clip = ac_bad;
				audio.Play();
			break;										
		}
		
		go = (GameObject)Instantiate(pf_buttonResult, new Vector3(0,0,0), Quaternion.identity);
		
		go.SendMessage("SetRect", new Rect(250,100,512,75));
		
		go.SendMessage("SetText", s_tmp);	
	}
	
	IEnumerator BuildTrainingBlocks (string as_type)
	{
		// Blocks per level, for levels 1 to 5; i_level must be in that range to index this table.
		int[] i_combos = new int[] {15, 20, 14, 14, 10};
		string[] s_combo = new string[] {"A", "B", "C", "D", "E"};
			
		GameObject go_block;
		animTick anim;

		int i_comboIdx = 0;
		int i_comboRepeat = 3;
		
		int i_rndBlock = 0;
		int i_lastBlock = 0;
		
		int i_minDistance = 0;
		int i_maxDistance = 0;
		
		int i_distance = 0;
		
		int i_edge = 0;
		
		float f_edge = 0.0f;
		
		int[] i_comboLevel = new int[i_combos[i_level-1]];
		
		// Drops the last two characters, so "TrainingA03" becomes the "TrainingA" prefix of block
		// prefab names.
		string s_currentComboTraining = profile.currentTraining.Substring(0, profile.currentTraining.Length -2);
			
		// Set diff level array
		for(i_comboIdx=0;i_comboIdx < i_combos[i_level-1];i_comboIdx++)
			i_comboLevel[i_comboIdx] = i_level; 

		// Marks three random blocks one level easier. Above level 1 a pick must hit a slot still
		// at i_level, so the three are distinct; on level 1 the lowered value is still 1, so the
		// same slot can count again.
		while(i_comboRepeat > 0)
		{
			i_rndBlock = Random.Range(0,i_combos[i_level-1]);
			if(i_comboLevel[i_rndBlock] == i_level)
			{
				i_comboRepeat--; 
				i_comboLevel[i_rndBlock] = (i_level != 1)?(i_level-1):1;
			}
		}
		
		switch(as_type)
		{
			case "TrainingA01":			
				i_minDistance = i_trainingA01MinDistance;
				i_maxDistance = i_trainingA01MaxDistance;
			break;
			case "TrainingA02":			
				i_minDistance = i_trainingA02MinDistance;
				i_maxDistance = i_trainingA02MaxDistance;
			break;
			case "TrainingA03":			
				i_minDistance = i_trainingA03MinDistance;
				i_maxDistance = i_trainingA03MaxDistance;
			break;
			case "TrainingA04":			
				i_minDistance = i_trainingA04MinDistance;
				i_maxDistance = i_trainingA04MaxDistance;
			break;
			case "TrainingA05":			
				i_minDistance = i_trainingA05MinDistance;
				i_maxDistance = i_trainingA05MaxDistance;
			break;
			case "TrainingB01":			
				i_minDistance = i_trainingB01MinDistance;
				i_maxDistance = i_trainingB01MaxDistance;
			break;
			case "TrainingB02":			
				i_minDistance = i_trainingB02MinDistance;
				i_maxDistance = i_trainingB02MaxDistance;
			break;
			case "TrainingB03":			
				i_minDistance = i_trainingB03MinDistance;
				i_maxDistance = i_trainingB03MaxDistance;
			break;
			case "TrainingB04":			
				i_minDistance = i_trainingB04MinDistance;
				i_maxDistance = i_trainingB04MaxDistance;
			break;
			case "TrainingB05":			
				i_minDistance = i_trainingB05MinDistance;
				i_maxDistance = i_trainingB05MaxDistance;
			break;								
		}	
		
		i_comboIdx = i_lastBlock = -1;
		
		// Each block gets a letter A to E that differs from the previous block's letter, plus a
		// random gap. The prefab name is prefix, "0", the block's level and the letter, such as
		// "TrainingA02C_iOS" for a lowered level 3 block.
		for( i_comboRepeat=0;i_comboRepeat < i_combos[i_level-1];i_comboRepeat++)
		{
			while ( i_comboIdx == i_lastBlock )
				i_comboIdx = Random.Range(0,5);

			i_lastBlock = i_comboIdx;

			i_distance = Random.Range(i_minDistance, i_maxDistance);
			
			// Each block starts one gap past the last tick of the previous block: with f_edge at
			// 34 and a gap of 12, the next block sits at z 46.
			i_edge = (int)(f_edge + i_distance);
			
			go_block = Instantiate(Resources.Load("Training/"+s_currentComboTraining+"0"+i_comboLevel[i_comboRepeat]+s_combo[i_comboIdx]+"_iOS"), new Vector3(0,0,i_edge), Quaternion.identity) as GameObject;
			
			// f_edge moves to the world z of the child AnimTick flagged b_last; a block without
			// one leaves f_edge where it was.
			foreach (Transform t_child in go_block.transform)
			{
				if(t_child.name == "AnimTick")
				{
					anim = (animTick)t_child.GetComponent(typeof(animTick));
					
					if(anim.b_last)
						f_edge = t_child.position.z;
				}
				
			}
			
			go_block.transform.parent = transform;
		}
		
		// Last block
		
		Component[] o_iconTicks = gameObject.GetComponentsInChildren(typeof(iconTick));
		
		i_keyNumber += o_iconTicks.Length;
		
		// The end piece is TrainingEndA or TrainingEndB, placed in local space one more gap past
		// the last tick.
		i_comboIdx = Random.Range(0,2);

		i_distance = Random.Range(i_minDistance, i_maxDistance);

		i_edge = (int)(f_edge + i_distance);
		
		go_block = Instantiate(Resources.Load("Training/TrainingEnd"+s_combo[i_comboIdx])) as GameObject;
		go_block.transform.parent = transform;
		go_block.transform.localPosition = new Vector3(0,0,i_edge);
		go_block.transform.localRotation = Quaternion.identity;	

		// Overwrites the combo count with the number of blocks placed.
		i_comboNumber = i_combos[i_level-1];
		
		yield return new WaitForSeconds(5);
		
		switch(as_type)
		{
			case "TrainingA01":			
				ApplyAnimation(s_trainingA01Anim);
			break;
			case "TrainingA02":			
				ApplyAnimation(s_trainingA02Anim);
			break;
			case "TrainingA03":			
				ApplyAnimation(s_trainingA03Anim);
			break;
			case "TrainingA04":			
				ApplyAnimation(s_trainingA04Anim);
			break;
			case "TrainingA05":			
				ApplyAnimation(s_trainingA05Anim);
			break;
			case "TrainingB01":			
				ApplyAnimation(s_trainingB01Anim);
			break;
			case "TrainingB02":			
				ApplyAnimation(s_trainingB02Anim);
			break;
			case "TrainingB03":			
				ApplyAnimation(s_trainingB03Anim);
			break;
			case "TrainingB04":			
				ApplyAnimation(s_trainingB04Anim);
			break;
			case "TrainingB05":			
				ApplyAnimation(s_trainingB05Anim);
			break;							
		}
	}
	
	/// <summary>
	/// C trainings place no blocks; after the same 5 s wait they start the animation sequence and
	/// activate go_rhythm.
	/// </summary>
	IEnumerator BuildTrainingC (string as_type)
	{
		yield return new WaitForSeconds(5);
		
		switch(as_type)
		{
			case "TrainingC01":			
				ApplyAnimation(s_trainingC01Anim);
				break;
			case "TrainingC02":			
				ApplyAnimation(s_trainingC02Anim);
				break;
			case "TrainingC03":			
				ApplyAnimation(s_trainingC03Anim);
				break;
			case "TrainingC04":			
				ApplyAnimation(s_trainingC04Anim);
				break;
			case "TrainingC05":			
				ApplyAnimation(s_trainingC05Anim);
				break;				
		}

		go_rhythm.SetActive(true);
	}	

	/// <summary>
	/// D trainings work like C: wait 5 s, start the animation sequence, activate go_rhythm.
	/// </summary>
	IEnumerator BuildTrainingD (string as_type)
	{
		yield return new WaitForSeconds(5);
		
		switch(as_type)
		{
			case "TrainingD01":			
				ApplyAnimation(s_trainingD01Anim);
			break;
			case "TrainingD02":			
				ApplyAnimation(s_trainingD02Anim);
			break;
			case "TrainingD03":			
				ApplyAnimation(s_trainingD03Anim);
			break;
			case "TrainingD04":			
				ApplyAnimation(s_trainingD04Anim);
			break;
			case "TrainingD05":			
				ApplyAnimation(s_trainingD05Anim);
			break;
		}

		go_rhythm.SetActive(true);
	}
	
	/// <summary>
	/// Schedules one PlayNextAnim call per step, each at the previous start plus that clip's length
	/// minus its crossfade time, so clips overlap by the fade; lengths 2.0 and 1.5 with fades 0.3
	/// and 0.2 give calls at 0 and 1.7 s. CancelInvoke first drops every pending Invoke on this
	/// component, so a new sequence replaces an unfinished one.
	/// </summary>
	void ApplyAnimation(string[] as_anims)
	{
		s_anims = as_anims;

		string[] s_array = null;
		
		float f_timeCounter = 0;
	
		CancelInvoke();
		int i_animCounter;
		
		for(i_animCounter = 0;i_animCounter < as_anims.Length; i_animCounter++)
		{	
			Invoke("PlayNextAnim", f_timeCounter);
			s_array = as_anims[i_animCounter].Split(","[0]);
			f_timeCounter += properties.g_horse.animation[s_array[0]].length - ConvertFloat(s_array[2]);
		}
	}	
	
	/// <summary>
	/// Takes the next step from the front of s_anims: the final step loops and earlier ones play
	/// once, all on layer 1 with the step's crossfade time; the step's speed goes to pull.f_speed.
	/// </summary>
	void PlayNextAnim()
	{
		if(s_anims.length > 0)
		{
			string s_anim = s_anims.Shift() as string;
		
			string[] s_array;
			s_array = s_anim.Split(","[0]);
		
			if(s_anims.length == 0)
				properties.g_horse.animation[s_array[0]].wrapMode = WrapMode.Loop;
			if(s_anims.length > 0)
				properties.g_horse.animation[s_array[0]].wrapMode = WrapMode.Once;
			
			properties.g_horse.animation[s_array[0]].layer = 1;
			properties.g_horse.animation.CrossFade(s_array[0],ConvertFloat(s_array[2]));
			
			pull.f_speed = ConvertFloat(s_array[1]);
		}
	}
	
	/// <summary>
	/// Reads the digits on each side of the dot separately and divides the fraction by 10 to the
	/// power of its digit count, so "1.25" gives 1 + 25 / 100 and "0.05" gives 5 / 100. float.Parse
	/// never sees the dot, whose meaning depends on the current culture, and any part after a
	/// second dot is ignored.
	/// </summary>
	float ConvertFloat(string as_string)
	{
		string[] s_array = new string[2]{"",""};
		s_array = as_string.Split("."[0]);
		
		int i_counter;
		
		float f_tmp;

		if(s_array.Length == 1)
			f_tmp = float.Parse(s_array[0]);
		else
		{
			f_tmp = float.Parse(s_array[0]);
			i_counter = s_array[1].Length;
			f_tmp = f_tmp + float.Parse(s_array[1]) / Mathf.Pow(10, i_counter);
		}
		
		return  f_tmp;
	}	
	
	/// <summary>
	/// Plays the finish sound, disables quitting and fades the finish banner in and out over 3 s.
	/// It then fills the tallies from i_keyPressed and opens the result window; the tally in Update
	/// starts 1.5 s later.
	/// </summary>
	IEnumerator EndTraining()
	{
		audio.volume = profile.f_soundVolume;
		audio.clip = ac_finish;
		audio.Play();
		
		b_escapeEnabled = false;
		
		f_bonusAlpha = 0;
		i_bonusFadeDirection = 1;
		b_finish = true;
		
		yield return new WaitForSeconds(1.5f);
		
		i_bonusFadeDirection = -1;
		
		yield return new WaitForSeconds(1.5f);
		
		b_finish = false;
		
		i_boo =         i_keyPressed[6];
		i_early =       i_keyPressed[0];
		i_late =        i_keyPressed[5];
		i_good =        i_keyPressed[1] + i_keyPressed[4];
		i_perfect =     i_keyPressed[2] + i_keyPressed[3];
		
		// Show training result	
		b_showTrainingResult = true;
		
		yield return new WaitForSeconds(1.5f);

		b_countResult = true;
	}
	
	IEnumerator EndTraining2(float af_result)
	{
	
		float f_tmp;
		
		// Scales the five stat values at indexes 15 to 19 by the result and truncates them: 40
		// with a result of 1.31 becomes 52.
		f_tmp = float.Parse(s_training[15]) * af_result;
		s_training[15] = string.Empty+(int)f_tmp;
		f_tmp = float.Parse(s_training[16]) * af_result;
		s_training[16] = string.Empty+(int)f_tmp;
		f_tmp = float.Parse(s_training[17]) * af_result;
		s_training[17] = string.Empty+(int)f_tmp;
		f_tmp = float.Parse(s_training[18]) * af_result;
		s_training[18] = string.Empty+(int)f_tmp;
		f_tmp = float.Parse(s_training[19]) * af_result;
		s_training[19] = string.Empty+(int)f_tmp;
	
	
		// b_ready stays false while the horse record is rebuilt and written, then is set back.
		profile.b_ready = false;

		UnityScript.Lang.Array s_horseProperties = new UnityScript.Lang.Array();
	
		// Applies the scaled stats to the horse, removes TempItem entries from field 7 and sets
		// field 4 to "Stable", then joins the fields back with commas.
		s_horseProperties = properties.ApplyHorseProperties(properties.boxIdx, s_training);
	
		s_horseProperties[7] = properties.RemoveTempItems(s_horseProperties[7] as string, "TempItem");
		
		s_horseProperties[4] = "Stable";
			
		profile.horsesProperties[properties.boxIdx] = s_horseProperties.join(",");
		
		profile.b_ready = true;
		
		yield return new WaitForSeconds(1);
						
		// Compares the key score alone, without combo or weather bonus; the review dialog is
		// requested only when an AppReviewHandler object exists.
		if(f_result >= 0.8f)
		{
			GameObject go_review = GameObject.Find("AppReviewHandler");
		
			if(go_review != null)
				go_review.SendMessage("ShowReviewDialog");
		}

		// Leaves the result on screen for up to about three seconds, or less once OK is pressed,
		// before loading the Corral level.
		float f_waitingTime = 0;
		
		while(b_counterWait && f_waitingTime < 3)
		{
			yield return new WaitForSeconds(0.1f);
			f_waitingTime += 0.1f;
		}

		go_levelLoader.SendMessage("LoadLevelName", "Corral");
	}
	
	void WriteBlockName(string as_blockName)
	{
		s_blockName = as_blockName;
	}
	
	void IncSuccessCombo()
	{
		i_successCombos++;
	}
	
	/// <summary>
	/// ai_idx must be 0 to 6, the size of i_keyPressed.
	/// </summary>
	void IncSuccessKey(int ai_idx)
	{
		i_keyPressed[ai_idx] = i_keyPressed[ai_idx] + 1;
	}
	
	void IncKeyNumber()
	{
		i_keyNumber++;
	}
	
	void IncComboNumber()
	{
		i_comboNumber++;
	}
	
	/// <summary>
	/// Shows the result, then extends the Perfect streak when both this result and the previous one
	/// are Perfect; any other result, or a first Perfect, restarts the count at 1.
	/// </summary>
	void BonusCount (string as_keyResult) 
	{
		ShowKeyResult(as_keyResult);
		
		if( s_lastResult == as_keyResult && as_keyResult == "Perfect" )
			i_bonusCounter++;
		else
		{
			i_bonusCounter = 1;
			s_lastResult = as_keyResult; 	
		}
	}
	
	/// <summary>
	/// Handles the quit prompt's answer. Yes sets the horse's field 4 to "Stable", asks for the
	/// Corral level, switches the horse to a looping Idle2 with speed 0 and a 0.5 s fade, and
	/// restores time; no re-enables quitting and resumes time.
	/// </summary>
	void SetAnswer (bool ab_answer)
	{
		UnityScript.Lang.Array s_newHorseProperties = new UnityScript.Lang.Array();
		
		if(ab_answer)
		{
			s_newHorseProperties = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			s_newHorseProperties[4] = "Stable";
			profile.horsesProperties[properties.boxIdx] = s_newHorseProperties.join(",");
		
			profile.b_ready = true;
		
			go_levelLoader.SendMessage("LoadLevelName", "Corral");
			
			s_anims.Clear();
		
			s_anims.Add("Idle2,0,0.5");

			PlayNextAnim();
			
			Time.timeScale = 1;
		}
		else
		{
			b_escapeEnabled = true;
			
			profile.b_ready = true;
		
			Time.timeScale = 1;
		}
	}	
	
	/// <summary>
	/// Replies to the caller with the level in a TrainingLevel message.
	/// </summary>
	void GetLevel(GameObject go_caller)
	{
		go_caller.SendMessage("TrainingLevel", i_level);
	}
	
	/// <summary>
	/// Reports coins to ShowInfo as "GoldMenu_icon,-1," followed by the amount.
	/// </summary>
	void CollectedCoins (int ai_amount)
	{
		go_showInfo.SendMessage("AddInfo", "GoldMenu_icon,-1,"+ai_amount);
	}
	
	/// <summary>
	/// Strips "_icon_off" from the icon name to get the inventory item, then reports the icon name,
	/// the horse number and the localized found-item text to ShowInfo.
	/// </summary>
	void CollectedHerb(string as_name)
	{
		properties.AddInventoryHerb( as_name.Replace("_icon_off", string.Empty) );
		go_showInfo.SendMessage("AddInfo", as_name+","+properties.horseNumber+","+dictionary.GetWord("M_FindItem", profile.language, 3));	
	}
	
	/// <summary>
	/// Works the same way as CollectedHerb, including the AddInventoryHerb call.
	/// </summary>
	void CollectedMetal(string as_name)
	{
		properties.AddInventoryHerb( as_name.Replace("_icon_off", string.Empty) );
		go_showInfo.SendMessage("AddInfo", as_name+","+properties.horseNumber+","+dictionary.GetWord("M_FindItem", profile.language, 3));
	}		
}
