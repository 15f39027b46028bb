/*
 * Builds the list of derbies, quests or trainings open to the selected horse, lets the player step
 * through it, checks whether the horse may enter, and writes the outcome back into the shared
 * horse record strings. Each list is a flat string array of seven fields per entry, addressed
 * through i_idx. A derby keeps ten competitors in a shared list, with the player's horse at index
 * 0. It ranks them by summed stats, then a coroutine applies random score events, re-ranks, and
 * plays the race as text lines in a window drawn by OnGUI. Load a list with Refresh or Refresh2
 * and generate competitors before Apply, because SendQuestDerby reads the player's final place
 * from the list.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public partial class story : MonoBehaviour {
	
	private GameObject prof;
	private profile properties;
	
	private String[] s_horseProperties;
	
	/// <summary>
	/// Seven strings per entry: [0] item name, [1] item column 6 used as a counter, [2] localized
	/// title, [3] localized description, [4] column 13 (the negated relax requirement), [5] level,
	/// [6] column 5; two entries give 14 strings, with the second starting at 7.
	/// </summary>
	public String[] s_stories;

	/// <summary>
	/// Index of the current entry; its fields are read at i_idx*7+k.
	/// </summary>
	private int i_idx;
	private bool b_showstory;
	/// <summary>
	/// At the Gate, true selects the quest list and the quest path in ApplyEnabled, Apply and
	/// SendQuestDerby; false selects derbies.
	/// </summary>
	public bool b_questDerby;
	private bool b_showBacking;
	/// <summary>
	/// Ten horses after GenerateCompetitors, where index 0 is always the player's horse; places are
	/// kept in i_derbyResult and i_realResult.
	/// </summary>
	private List<competitorHorse> o_competitors=new List<competitorHorse>();
	/// <summary>
	/// Each entry is "key,modifier"; RandomDerbyEvent draws only indices 0 to 14.
	/// </summary>
	private String[] s_allDerbyEvents;
	/// <summary>
	/// Race log of "key,tag[,extra]" strings; ApplyRandomEvents displays only entries whose second
	/// field is 0.
	/// </summary>
	private List<String> s_derbyEvents=new List<String>();
	private String s_derbyEventsDescription;
	private bool b_showDerbyDescription;
	private Vector2 scrollViewVector=Vector2.zero;
	
	private GameObject go_showInfo;
    private GameObject go_tutorial;
	private GameObject go_levelLoader;
    private Texture t_header;
	
	private Array s_eventsText=new Array();
	
	private bool b_selected;
	
	public GUISkin skin;
	public Texture t_horizontalBar;
	public Texture t_horseIcon;

	public Texture t_place1Icon;
	public Texture t_place2Icon;
	public Texture t_place3Icon;
	public Texture t_place4Icon;
	public Texture t_place5Icon;
	public Texture t_place6Icon;
	public Texture t_place7Icon;
	public Texture t_place8Icon;
	public Texture t_place9Icon;
	public Texture t_place10Icon;
	
	public GameObject go_derbySound;
	
	private Texture t_resultIcon;
	
	/// <summary>
	/// X offset in pixels of the horse icon in the race window; it advances per displayed step and
	/// jumps to 274 for the result.
	/// </summary>
	private int i_derbyProgress;

	private GameObject go_music;
	/// <summary>
	/// Item name whose superHorseType is compared with the horse's type to grant one place forward.
	/// </summary>
	private string s_derbyWeather;
	
	/// <summary>
	/// Written by SearchCompetitorBetween and read right after by RandomDerbyEvent for
	/// Forward/Backward entries.
	/// </summary>
	private string s_secondHorseName;

	/// <summary>
	/// Logical screen size; when global scaling is on, the fixed global size is used so that layout
	/// maths match the scaled GUI.
	/// </summary>
	private int i_width;
	private int i_height;

	
	/// <summary>
	/// Count of displayed race steps; it divides the track width into per-step icon moves.
	/// </summary>
	private int i_playerEvents;
	
	
	// Use this for initialization
	public virtual void  Start (){
		i_width=Screen.width;
        i_height=Screen.height;
        if (global.b_screenScaleMod) {
            i_width=global.i_modWidth;
            i_height=global.i_modHeight;
        }
		
		prof= GameObject.Find("profile");
        properties= (profile)prof.GetComponent(typeof(profile));
		
		go_tutorial=GameObject.Find("Tutorial");
        go_showInfo=GameObject.Find("ShowInfo");
		go_levelLoader= GameObject.Find("LevelLoader");
		go_music= GameObject.Find("MusicCenter");

        if (profile.b_hiRes) {
            t_header= (Texture)Resources.Load("GUI/Derby-header");
        } 
		
		i_idx=0;
		
		// Only entries 0 to 17 are filled below.
		s_allDerbyEvents=new String[132];
		
		// Modifiers rise from -15 to +15; GetEventType groups 0–5 as negative, 6–8 as neutral and
		// 9–14 as positive.
		s_allDerbyEvents[0]="E0,-15";
		s_allDerbyEvents[1]="E1,-12";
		s_allDerbyEvents[2]="E2,-10";
		s_allDerbyEvents[3]="E3,-7";
		s_allDerbyEvents[4]="E4,-5";
		s_allDerbyEvents[5]="E5,-2";
		s_allDerbyEvents[6]="E6,0";
		s_allDerbyEvents[7]="E7,0";
		s_allDerbyEvents[8]="E8,0";
		s_allDerbyEvents[9]="E9,2";
		s_allDerbyEvents[10]="E10,5";
		s_allDerbyEvents[11]="E11,7";
		s_allDerbyEvents[12]="E12,10";
		s_allDerbyEvents[13]="E13,12";
		s_allDerbyEvents[14]="E14,15";
		s_allDerbyEvents[15]="EClover,1";
		s_allDerbyEvents[16]="EWeather,1";
		s_allDerbyEvents[17]="ECurrent,0";
		
		s_derbyEventsDescription=String.Empty;
		
		// Four display lines; new text is pushed at the end and the oldest dropped, and the window
		// shows only element 3.
		s_eventsText=new String[] {String.Empty,
											String.Empty,
											String.Empty,
											String.Empty};
	}

	public virtual void OnGUI (){
		GUI.skin=this.skin;
		// The race window exists only while this flag is set: Apply sets it for derbies, and the
		// OK button or the end of ApplyRandomEvents clears it.
		if (b_showDerbyDescription){
            if (global.b_screenScaleMod) {
                // Scales around the top-left corner so that a window sized in logical units fills
                // the real screen.
                GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale,global.f_screenScale),new Vector2(0,0));
            }
            GUI.Window(0,new Rect(0,0,i_width,i_height),WindowFunctionDerbyEvents,String.Empty);
        }
	}
	
	public virtual void WindowFunctionDerbyEvents (int windowID){
        if (profile.b_hiRes) {
            // Draws only in hi-res mode; an 800×459 group centred horizontally and raised above
            // the vertical centre.
            GUI.BeginGroup(new Rect(i_width/2-400,(i_height-128)/2-200,800,459));
            GUI.Box(new Rect(0,30,(float)800,(float)425),String.Empty,"boxGreen");
            GUI.Label(new Rect(200,0,400,70),s_stories[i_idx*7+2],"labelUpgrade40YellowCenterFrame");
            
            Graphics.DrawTexture(new Rect(80,140,640,2),t_horizontalBar);
            
            // The icon's x position follows i_derbyProgress, so it moves as ApplyRandomEvents
            // advances.
            Graphics.DrawTexture(new Rect(i_derbyProgress,12,256,256),t_horseIcon);
            
            if (t_resultIcon!=null){
                Graphics.DrawTexture(new Rect(355,86,128,128),t_resultIcon);
            }
            
            GUI.Label(new Rect(65,240,670,90),(string) s_eventsText[3],"labelUpgrade40YellowCenter");
            if (GUI.Button(new Rect(368,360,64,64),String.Empty,"buttonOK")){
                    profile.PlayAudioClip("Button",transform.position,profile.f_soundVolume);
                // Clearing the flag early makes ApplyRandomEvents skip its remaining waits and
                // lines.
                b_showDerbyDescription=false;
                go_music.SendMessage("RaceMusic",false);
            }
            GUI.EndGroup();
        }
	}
	
    //Derby
	public virtual void Refresh (int ai_type){
		// Resets navigation and derby state before reloading; unlike Refresh2 this also clears
		// b_selected, so ShowWindow works again.
		i_idx=0;
		s_derbyEvents.Clear();
		s_derbyEventsDescription=String.Empty;
		b_showDerbyDescription=false;
		s_stories=new String[0];
		LoadAll(ai_type);
		b_selected=false;
		// Competitors are built for entry 0 only when a derby window was last shown (b_showstory)
		// and no quest is chosen.
		if (profile.currentBuilding=="Gate" && !b_questDerby && b_showstory) {
			GenerateCompetitors(s_stories[i_idx*7]);
		}
	}
	//Derby
	public virtual void Refresh2 (int ai_type){
		i_idx=0;
		s_derbyEvents.Clear();
		s_derbyEventsDescription=String.Empty;
		b_showDerbyDescription=false;
		s_stories=new String[0];
		LoadAll(ai_type);
		if (profile.currentBuilding=="Gate" && !b_questDerby && b_showstory){
			GenerateCompetitors(s_stories[i_idx*7]);
		}
	}
	//Derby - Quest
	public virtual void LoadAll (int ai_type){
		// Only the Gate with type 1 loads a list; any other call leaves s_stories as the empty
		// array set by Refresh.
		if (profile.currentBuilding=="Gate"){
			if (ai_type==1){
				if (b_questDerby){
					s_stories=LoadQuest();
				} else {
					s_stories=LoadDerby();
				}
			}
		}
	}
	//Derby
	public virtual String[] LoadDerby (){
		String[] s_properties=null;
		Array s_stories=new Array();
		int i_numberRace;
		String cs_race;
		// Column 11 of the horse record is its level; only derbies whose column 11 matches it are
		// listed.
		s_properties=profile.horsesProperties[properties.boxIdx].Split(',');
		i_numberRace=int.Parse(s_properties[11]);
		cs_race=s_properties[8];
		for (int i=0;i<profile.itemProperties.Length;i++){
			s_properties=profile.itemProperties[i].Split(',');
			if (s_properties[0]=="Derby" && int.Parse(s_properties[11])==i_numberRace){
				// The push order fixes the seven-field layout read at i_idx*7+k throughout the
				// class; keep it in step with every reader.
				s_stories.Push(s_properties[2]);
				s_stories.Push(s_properties[6]);
				s_stories.Push(dictionary.GetWord(s_properties[2],profile.language,2));
				s_stories.Push(dictionary.GetWord(s_properties[2],profile.language,3));
				s_stories.Push(s_properties[13]);
				s_stories.Push(s_properties[11]);
				s_stories.Push(s_properties[5]);
			}
		}
		return (String[])s_stories.ToBuiltin(typeof(String));
	}
	//Quest
	public virtual String[] LoadQuest (){
		String[] s_properties=null;
		Array s_stories=new Array();
		int i_numberRace;
		s_properties=profile.horsesProperties[properties.boxIdx].Split(',');
		i_numberRace=int.Parse(s_properties[11]);
		for (int i=0;i<profile.itemProperties.Length;i++){
			s_properties=profile.itemProperties[i].Split(',');
			// Same as LoadDerby, but it takes "Quest" rows at the horse's level.
			if (s_properties[0]=="Quest" && int.Parse(s_properties[11])==i_numberRace){
				s_stories.Push(s_properties[2]);
				s_stories.Push(s_properties[6]);
				s_stories.Push(dictionary.GetWord(s_properties[2],profile.language,2));
				s_stories.Push(dictionary.GetWord(s_properties[2],profile.language,3));
				s_stories.Push(s_properties[13]);
				s_stories.Push(s_properties[11]);
				s_stories.Push(s_properties[5]);
			}
		}
		return (String[])s_stories.ToBuiltin(typeof(String));
	}
	// Training
	public virtual void LoadTraining (String as_trainingType){
		String[] s_properties=null;
		Array s_stories=new Array();
		int i_levelHorse;
		int i_levelTraining;
		s_properties=profile.horsesProperties[properties.boxIdx].Split(',');
		i_levelHorse=int.Parse(s_properties[11]);
		// Training level is the lower of horse level and corral level, e.g. horse 4 with corral 2
		// gives 2.
		if (properties.corralLevel>=i_levelHorse){
			i_levelTraining= i_levelHorse;
		} else {
			i_levelTraining= properties.corralLevel;
		}
		
		for (int i=0;i<profile.itemProperties.Length;i++){
			s_properties=profile.itemProperties[i].Split(',');
			// Trainings match by name prefix rather than by column 0, and the result is stored
			// directly instead of returned.
			if (s_properties[2].StartsWith(as_trainingType) && int.Parse(s_properties[11])==i_levelTraining){
				s_stories.Push(s_properties[2]);
				s_stories.Push(s_properties[6]);
				s_stories.Push(dictionary.GetWord(s_properties[2],profile.language,2));
				s_stories.Push(dictionary.GetWord(s_properties[2],profile.language,3));
				s_stories.Push(s_properties[13]);
				s_stories.Push(s_properties[11]);
				s_stories.Push(s_properties[5]);
			}
		}
		this.s_stories=(String[])s_stories.ToBuiltin(typeof(String));
	}
	//
	public virtual void Prev (){
		PreviousStory();
	}
	// Quest & Derby & .Training
	public virtual void PreviousStory (){
		// Stops at the first entry; nothing changes at index 0.
		if (i_idx>0){
			i_idx-=1;
			// A Gate derby drops the previous race log and rebuilds competitors for the new entry;
			// every other case, Corral included, shows the quest window.
			if (profile.currentBuilding=="Gate" && !b_questDerby){
				s_derbyEventsDescription=String.Empty;
				b_showDerbyDescription=false; 
				s_derbyEvents.Clear();
				GenerateCompetitors(s_stories[i_idx*7]);
				ShowWindow("SelectDerby");
			} else {
				ShowWindow ("SelectQuest");
			}
			// Back stays enabled only above index 0, and Next is always re-enabled after stepping
			// back.
			go_tutorial.SendMessage("EnablePrevBtn", i_idx!=0);
			go_tutorial.SendMessage("EnableNextBtn", 1==1);
		}
	}
	
	//
	public virtual void Next (){
		NextStory();
	}
	// Quest & Derby & .Training
	public virtual void NextStory (){
		// Last valid index is Length/7-1, e.g. 21 strings give 3 entries and a highest index of 2.
		if (i_idx<s_stories.Length/7 -1){
			i_idx+=1;
			if (profile.currentBuilding=="Gate" && !b_questDerby){
				s_derbyEventsDescription=String.Empty;
				b_showDerbyDescription=false; 
				s_derbyEvents.Clear();
				GenerateCompetitors(s_stories[i_idx*7]);
				ShowWindow ("SelectDerby");
			} else {
				ShowWindow ("SelectQuest");
			}
			go_tutorial.SendMessage("EnableNextBtn", (i_idx<s_stories.Length/7-1));
			go_tutorial.SendMessage("EnablePrevBtn", 1==1);
		}
	}
	
	//
	public virtual bool ApplyEnabled (){
		// Stays false for records with two or fewer fields, so such horses can never apply.
		bool b_applyEnabled=false;
		String[] s_properties=null;
		
		s_properties=profile.horsesProperties[properties.boxIdx].Split(',');
		if (s_properties.Length>2){
			if (profile.currentBuilding=="Corral"){
				// Column 13 is the horse's relax value and field [4] holds a negated minimum, e.g.
				// "-30" requires relax of at least 30.
				if (int.Parse(s_properties[13])<int.Parse(s_stories[i_idx*7+4])*-1){
					// Both warnings can be sent in one call; the result still needs relax high
					// enough and an empty column 8.
					go_tutorial.SendMessage("InitAttention",dictionary.GetWord("M_Attention",profile.language,2)+";"+dictionary.GetWord("M_HorseNotRelaxed",profile.language,3));
				}
				if (s_properties[8]!= String.Empty){
					go_tutorial.SendMessage("InitAttention",dictionary.GetWord("M_Attention",profile.language,2)+";"+dictionary.GetWord("M_HorseNotHealthy",profile.language,3));
				}
				b_applyEnabled=(int.Parse(s_properties[13])>=int.Parse(s_stories[i_idx*7+4])*-1) && s_properties[8]== String.Empty;
			}
			if (profile.currentBuilding=="Gate"){
				if (b_questDerby){
					// Quests below horse level 5 check only relax.
					if (int.Parse(s_properties[11])<5){
						if (int.Parse(s_properties[13])<int.Parse(s_stories[i_idx*7+4])*-1){
							go_tutorial.SendMessage("InitAttention",dictionary.GetWord("M_Attention",profile.language,2)+";"+dictionary.GetWord("M_HorseNotRelaxed",profile.language,3));
						}
						b_applyEnabled=int.Parse(s_properties[13])>=int.Parse(s_stories[i_idx*7+4])*-1;
					} else {
						if (int.Parse(s_properties[13])<int.Parse(s_stories[i_idx*7+4])*-1){
							go_tutorial.SendMessage("InitAttention",dictionary.GetWord("M_Attention",profile.language,2)+";"+dictionary.GetWord("M_HorseNotRelaxed",profile.language,3));
							b_applyEnabled=false; 
						} else {
							// A level-5 quest with a superHorseType additionally requires the
							// horse to be fully trained.
							if (properties.GetItemProperty(s_stories[i_idx*7],"level")=="5" && properties.GetItemProperty(s_stories[i_idx*7],"superHorseType")!= String.Empty){
								if (properties.GetHorseTrainedPercent(properties.boxIdx)<100){
									b_applyEnabled=false;
									go_tutorial.SendMessage("InitAttention",dictionary.GetWord("M_Attention",profile.language,2)+";"+dictionary.GetWord("M_HorseNotTrained",profile.language,3));
								} else {
									b_applyEnabled=true;
								}
							} else {
								b_applyEnabled=true; 
							}
						}
					}
				} else {
					// Derbies check health first, so an unhealthy and tense horse gets only the
					// health warning.
					if (s_properties[8]!= String.Empty){
						go_tutorial.SendMessage("InitAttention",dictionary.GetWord("M_Attention",profile.language,2)+";"+dictionary.GetWord("M_HorseNotHealthy",profile.language,3));
						b_applyEnabled=false;
					} else if (int.Parse(s_properties[13])<int.Parse(s_stories[i_idx*7+4])*-1){
						go_tutorial.SendMessage("InitAttention",dictionary.GetWord("M_Attention",profile.language,2)+";"+dictionary.GetWord("M_HorseNotRelaxed",profile.language,3));
						b_applyEnabled=false;
					} else {
						b_applyEnabled=true;
					}
				}
			}
		}
		return b_applyEnabled;
	}
	
	//Derby - Quest - Training
	public virtual IEnumerator  Apply (){
		Array s_horseProperties=new Array();
		GameObject go_horseSelect=null;
		int i_horseIdx;
		
		if (profile.currentBuilding=="Gate") {
			go_horseSelect= GameObject.Find("HorseSelect");
			i_horseIdx= this.properties.boxIdx;
			// A derby shows the race window and waits for the whole ApplyRandomEvents coroutine
			// before recording the result; a quest is recorded at once.
			if (!b_questDerby){//Derby only
				b_showDerbyDescription=true;
                go_derbySound.SetActive(true);
				// b_ready is held false around writes to the shared horse records.
				profile.b_ready=false;
				go_horseSelect.SendMessage("HorseOut",0);
				
				yield return StartCoroutine(ApplyRandomEvents());
				
				SendQuestDerby(i_horseIdx,s_stories[i_idx*7],s_stories[i_idx*7+1]);
				profile.b_ready=true;
				
                go_derbySound.SetActive(false);
				// Field [1] of the entry is parsed as the counter shown to the horse selector.
				go_horseSelect.SendMessage("ShowCounter2",int.Parse(s_stories[i_idx*7+1]));
				go_horseSelect.SendMessage("HorseOut",1);
			} else {
				go_horseSelect.SendMessage("ShowCounter2",int.Parse(s_stories[i_idx*7+1]));
				go_horseSelect.SendMessage("HorseOut",1);
				SendQuestDerby(i_horseIdx,s_stories[i_idx*7],s_stories[i_idx*7+1]);
			}
		}
		if (profile.currentBuilding=="Corral") {
			profile.b_ready=false;
			// Writes the chosen training into column 4 of the horse record and then loads the
			// Training level, which reads profile.currentTraining.
			s_horseProperties= profile.horsesProperties[properties.boxIdx].Split(',');
				s_horseProperties[4]= s_stories[i_idx*7];
				profile.horsesProperties[properties.boxIdx] = s_horseProperties.join(",");
			profile.b_ready=true;
			profile.currentTraining=s_stories[i_idx*7];
			
			
			go_levelLoader.SendMessage("LoadLevelName","Training");
		}
	}
	
	//Derby - Quest
	public virtual void SendQuestDerby (int ai_horseIdx, String a_name, String a_counter){
		Array horseProperties=new Array();
		String[] itemProperties=null;
		String s_itemProperties= String.Empty;
		bool b_check=true;
		int i=0;
		String result=String.Empty;
		
		// Payout multipliers: exact-place bets on places 1–3 use the first three, and a top-three
		// bet uses the last.
		float[] participationBonus=new float[]{2f,1.8f,1.6f,1.2f};
		
		profile.b_ready=false;
		horseProperties=profile.horsesProperties[ai_horseIdx].Split(',');
		itemProperties=properties.GetItemProperties(a_name);
		
		if (itemProperties[0]=="Derby"){
			result= String.Empty;
			
			// Exact-place bet, e.g. i_bet1 100 on place 2 with final place 2 pays
			// (int)(100*1.8)=180 and appends ";Name;Tet;180".
			if (o_competitors[0].i_realResult==1 && o_competitors[0].i_bet1Place==1 && o_competitors[0].i_bet1>0) result+=";"+o_competitors[0].s_name+";"+"Tet;"+(int)(o_competitors[0].i_bet1*participationBonus[0]);
			if (o_competitors[0].i_realResult==2 && o_competitors[0].i_bet1Place==2 && o_competitors[0].i_bet1>0) result+=";"+o_competitors[0].s_name+";"+"Tet;"+(int)(o_competitors[0].i_bet1*participationBonus[1]);
			if (o_competitors[0].i_realResult==3 && o_competitors[0].i_bet1Place==3 && o_competitors[0].i_bet1>0) result+=";"+o_competitors[0].s_name+";"+"Tet;"+(int)(o_competitors[0].i_bet1*participationBonus[2]);
			// Second bet pays whenever the horse ends in the top three, e.g. 100 becomes 120.
			if (o_competitors[0].i_realResult<=3 && o_competitors[0].i_bet2>0) result+=";"+o_competitors[0].s_name+";"+"Hely;"+(int)(o_competitors[0].i_bet2*participationBonus[3]);
			
			if (o_competitors[0].i_realResult<=3){
				s_itemProperties= properties.GetItemProperty(a_name,"items");
				String[] itmProps= s_itemProperties.Split(';');
				// Top three gets the reward from the derby's ';'-separated "items" list, indexed
				// by place-1, stored as an int in column 5.
				horseProperties[5]=int.Parse(itmProps[o_competitors[0].i_realResult-1]);
			}
			// A null separator joins without gaps, so column 24 becomes the place followed by the
			// payout segments, e.g. "2;Name;Tet;180".
			horseProperties[24]=String.Join(null,new String[]{String.Empty,Convert.ToString(o_competitors[0].i_realResult),result});
		} else {
			// A quest whose column 24 is "HorseDelete" triggers an autosave first when autosave is
			// on.
			if (itemProperties[24]=="HorseDelete" && profile.b_autoSave){
				properties.DoAutoSave();
			}
			// Column 7 is a ';' list; finding "Drug00" marks column 24 "Immune" and ends the
			// search.
			String[] s_drugs= ((String)horseProperties[7]).Split(';');
			while (b_check&&i<s_drugs.Length){
				if (s_drugs[i]=="Drug00"){
					horseProperties[24]="Immune";
					b_check=false;
				}
				i++;
			}
		}
		
		// Column 4 records the entered item and column 6 its counter for both derbies and quests.
		horseProperties[4]=a_name;
		horseProperties[6]=a_counter;
		
		profile.horsesProperties[ai_horseIdx]=horseProperties.join(",");
		profile.b_ready=true;
	}
	
	// Derby
	public virtual void  GenerateCompetitors(String as_derbyName){
		Array horseProperties=new Array();
		String[] heroProperties=null;
		String[] derbyProperties=null;
		int i_derbyLevel;
		float f_maxSummary=0;
		
		horseProperties=profile.horsesProperties[properties.boxIdx].Split(',');
		heroProperties=(string[])horseProperties.ToBuiltin(typeof(String));
		// Stats come from the item-adjusted copy, while the name comes from the raw record.
		heroProperties=properties.GetHorsePropertiesWithItems(heroProperties);
		derbyProperties=properties.GetItemProperties(as_derbyName);
		i_derbyLevel= int.Parse(derbyProperties[11]);
		
		o_competitors.Clear();
		
		o_competitors.Add(new competitorHorse());//player horse
		o_competitors[0].b_playerHorse=true;
		o_competitors[0].s_name=(string)horseProperties[2];
		o_competitors[0].i_relax=int.Parse(heroProperties[13]);
		o_competitors[0].i_mood=int.Parse(heroProperties[14]);
		o_competitors[0].f_strength=float.Parse(heroProperties[15]);
		o_competitors[0].f_speed=float.Parse(heroProperties[16]);
		o_competitors[0].f_stamina=float.Parse(heroProperties[17]);
		o_competitors[0].f_dexterity=float.Parse(heroProperties[18]);
		o_competitors[0].f_reflex=float.Parse(heroProperties[19]);
		o_competitors[0].f_itemsModifier=1;
		o_competitors[0].f_summary=0;
		o_competitors[0].i_bet1=0;
		o_competitors[0].i_bet2=0;
		
		o_competitors[0].i_derbyResult=1;
		o_competitors[0].i_realResult=1;
		
		o_competitors[0].i_lastEventID=-1;
		
		for (int i=1;i<10;i++){ 
			o_competitors.Add(new competitorHorse()); //add 9 competitors
			o_competitors[i]=new competitorHorse();
			o_competitors[i].b_playerHorse=false;
			
			Boolean b_checked=true;
			String s_result=String.Empty;
			
			while (b_checked){//check exists names
				b_checked=false;
				int i_result=0;
				// Random key suffix 0 to 29, zero-padded to two digits: "0"+7 gives "07", and
				// "0"+29 gives "029", cut to "29".
				i_result= UnityEngine.Random.Range(0,30);
				String result="0" + i_result;
				result=result.Substring(result.Length-2,2);
				
				s_result= dictionary.GetWord("HorseName"+ result, profile.language, 2);
				// Compares against slots 0..i, so a name already taken by the player or an earlier
				// rival forces a new draw.
				for (int j=0;j<=i;j++){
					if (o_competitors[j].s_name==s_result){//name already exists
						b_checked=true;
					}
				}
			}
			o_competitors[i].s_name=s_result;
			
			// Rivals get very large relax and mood values.
			o_competitors[i].i_relax=10000000;
			o_competitors[i].i_mood=10000000;
			// Each rival stat is (level-1)*100 plus 20 to 100, e.g. level 3 gives 220 to 300.
			o_competitors[i].f_strength=(i_derbyLevel-1)*100 + UnityEngine.Random.Range(20,101);
			o_competitors[i].f_speed=(i_derbyLevel-1)*100 + UnityEngine.Random.Range(20,101);
			o_competitors[i].f_stamina=(i_derbyLevel-1)*100 + UnityEngine.Random.Range(20,101);
			o_competitors[i].f_dexterity=(i_derbyLevel-1)*100 + UnityEngine.Random.Range(20,101);
			o_competitors[i].f_reflex=(i_derbyLevel-1)*100 + UnityEngine.Random.Range(20,101);
			// Rival multiplier lies between 1.0 and 1.1, while the player's is fixed at 1.
			o_competitors[i].f_itemsModifier=UnityEngine.Random.Range(1f,1.1f);
			o_competitors[i].f_summary=0;
			o_competitors[i].i_bet1=0;
			o_competitors[i].i_bet2=0;
			
			o_competitors[i].i_derbyResult=1;
			o_competitors[i].i_realResult=1;
			
			o_competitors[i].i_lastEventID=-1;
		}
		for (int i=0;i<10;i++){//calculate - derbyResult
			// Derby columns 15 to 19 choose which stats count; "0" excludes one from the sum.
			if (derbyProperties[15]!="0"){
				o_competitors[i].f_summary+=o_competitors[i].f_strength;
			}
			if (derbyProperties[16]!="0"){
				o_competitors[i].f_summary+=o_competitors[i].f_speed;
			}
			if (derbyProperties[17]!="0"){
				o_competitors[i].f_summary+=o_competitors[i].f_stamina;
			}
			if (derbyProperties[18]!="0"){
				o_competitors[i].f_summary+=o_competitors[i].f_dexterity;
			}
			if (derbyProperties[19]!="0"){
				o_competitors[i].f_summary+=o_competitors[i].f_reflex;
			}
			o_competitors[i].f_summary*=o_competitors[i].f_itemsModifier; 
		}
		
		for (int i=0;i<10;i++){
			for (int j=0;j<10;j++){
				// Place is 1 plus the count of strictly higher summaries, so ties share a place:
				// 500, 400, 400 rank 1, 2, 2.
				if (i!=j && o_competitors[i].f_summary< o_competitors[j].f_summary){
					o_competitors[i].i_derbyResult++;
					o_competitors[i].i_realResult++;
				}
			}
			f_maxSummary=f_maxSummary>=o_competitors[i].f_summary?f_maxSummary:o_competitors[i].f_summary;
		}
		
		for (int i=0;i<10;i++){
			// Rescales so the leader has 100, e.g. with a maximum of 500 a horse at 400 becomes
			// 80; event modifiers of ±15 act on this scale.
			o_competitors[i].f_summary=o_competitors[i].f_summary/(f_maxSummary/100);
		}
	}
	
	//Derby
	public virtual IEnumerator  ApplyRandomEvents (){
		int i_pos=0;
		int i_eventsNr=0;
		String[] s_event=null;
		String s_eventText=null;
		String s_playerName=null;
		int i=0;
		List<int> o_generator=new List<int>();
		int i_shuffleCount=4;
		Array arr1=new Array();
		Array arr2=new Array();
		Array s_lineEvents=new Array();
		String s_horse=null;
		String[] horseProperties=null;
		
		int i_pixelDifference=0;
		
		String s_randomEvent=String.Empty;
		
		i_playerEvents=0;
		i_derbyProgress=0;
		t_resultIcon=null;
		s_eventsText=new String[] {String.Empty,
											String.Empty,
											String.Empty,
											String.Empty};
		s_derbyEvents.Clear();
		//Possible race events
		for (int i_a=0;i_a<10;i_a++){
			// Each of the ten horses gets i_shuffleCount-1 = 3 events, so i_eventsNr ends at 30.
			o_generator.Add(i_shuffleCount - 1);
			i_eventsNr+= o_generator[i_a];//event counter
		}
		for (int i_a=1;i_a<i_shuffleCount;i_a++){
			arr1.Clear();
			for (int i_b=0;i_b<10;i_b++){
				// Every horse qualifies in each round, so arr2 becomes three random permutations
				// of 0..9 in a row, and each horse gets one event per round.
				if (o_generator[i_b]>=i_a){
					arr1.Add(i_b);
				}
			}
			while (arr1.length>0){
				i_pos= UnityEngine.Random.Range(0,arr1.length);//choose one random
				arr2.Add(arr1[i_pos]);
				arr1.RemoveAt(i_pos);
			}
		}
		
		for (int i_a=0;i_a<i_eventsNr;i_a++){
			RandomDerbyEvent((int)arr2[i_a]);
			//add slowdown due to current
			if (i_a%5==0){
				s_derbyEvents.Add(String.Concat("ECurrent,0,",GetHorsePosition(0)));
				i_playerEvents+=1;
			}
		}
	
		//set derby result in the end
		for (int i_a=0;i_a<10;i_a++){
			i=1;
			for (int i_b=0;i_b<10;i_b++){
				// Re-ranks on the changed summaries with the same tie rule as GenerateCompetitors.
				if (i_a!=i_b && o_competitors[i_a].f_summary< o_competitors[i_b].f_summary){
					i=i+1;
				}
			}
			o_competitors[i_a].i_realResult=i;
		}
		
		//Clover: one place forward
		if (profile.b_clover){
			// The clover flag is used up even if the horse already won.
			profile.b_clover=false;
			if (o_competitors[0].i_realResult>1){
				// Moves the player one place up by trading places with whoever holds the place
				// above, e.g. 4th and 3rd swap.
				int i_horseID= this.FindCompetitor(o_competitors[0].i_realResult-1);
				this.SwapCompetitors(0,i_horseID);
				s_derbyEvents.Add(String.Concat("EClover,",0));
				i_playerEvents+=1;
			}
		}
		//Weather suited to the horse: one place forward
		s_horse= profile.horsesProperties[properties.boxIdx];
		horseProperties= s_horse.Split(',');
		// Column 1 of the record is the horse type, matched against the weather item's
		// superHorseType.
		String s_horseType= horseProperties[1];
		String s_weatherHorseType= properties.GetItemProperty(s_derbyWeather,"superHorseType");
		
		if (s_horseType==s_weatherHorseType){
			if (o_competitors[0].i_realResult>1){
				int i_horseID= this.FindCompetitor(o_competitors[0].i_realResult-1);
				this.SwapCompetitors(0,i_horseID);
				s_derbyEvents.Add(String.Concat("EWeather,",0));
				i_playerEvents+=1;
			}
		}
		
		// Splits 548 pixels over two steps per displayed event; the six current entries keep the
		// divisor at least 12, e.g. 6 events give 45 px per step.
		i_pixelDifference=548/(i_playerEvents*2);
		i=1;
		s_lineEvents=new String[] {String.Empty,
											String.Empty,
											String.Empty,
											String.Empty};
	
		//Draw events
		foreach (String s_derbyEvent in s_derbyEvents){
			s_event= s_derbyEvent.Split(',');
			// Random events carry the horse ID in the second field, so only the player's events
			// pass; Forward, Backward, current, clover and weather entries are all tagged 0.
			if (int.Parse(s_event[1])==0  && b_showDerbyDescription){
				if (b_showDerbyDescription){
					yield return new WaitForSeconds(2);//Let read it
					i_derbyProgress+=i_pixelDifference;//Progress of horse
				}
				// Drops the last two characters of the derby name to form the key prefix, the same
				// prefix RandomDerbyEvent uses.
				s_randomEvent= s_stories[i_idx*7].Substring(0,(s_stories[i_idx*7]).Length-2);
				s_eventText= dictionary.GetWord("E"+s_randomEvent+"Temp0"+UnityEngine.Random.Range(0,5),profile.language,3);
				s_playerName=o_competitors[0].s_name;
				// Replaces '&' and the two characters after it with the player's horse name.
				i_pos= s_eventText.IndexOf("&");
				if (i_pos>-1){
					s_eventText= s_eventText.Substring(0,i_pos) + s_playerName 
								+ s_eventText.Substring(i_pos+3,s_eventText.Length-i_pos-3);
				}
				
				s_lineEvents.Shift();
				s_lineEvents.Add(s_eventText);
				s_eventsText=s_lineEvents;

				s_eventText= dictionary.GetWord(s_event[0],profile.language,3);
				if (b_showDerbyDescription){
					yield return new WaitForSeconds(2);//Let read it
					i_derbyProgress+=i_pixelDifference;//Progress of horse
				}
				
				i_pos= s_eventText.IndexOf("&H1");
				if (i_pos>-1){
					s_eventText= s_eventText.Substring(0,i_pos) + s_playerName 
								+ s_eventText.Substring(i_pos+3,s_eventText.Length-i_pos-3);
				}
				
				// Three-field entries (current position or passed horse name) fill the next '&'
				// marker with that value.
				if (s_event.Length==3){
					i_pos= s_eventText.IndexOf("&");
					if (i_pos>-1){
						s_eventText= s_eventText.Substring(0,i_pos) + s_event[2] 
									+ s_eventText.Substring(i_pos+3,s_eventText.Length-i_pos-3);
					}
				}
				
				s_lineEvents.Shift();
				s_lineEvents.Add(s_eventText);
				s_eventsText=s_lineEvents;
				i++;
			}
		}
		//Derby result
		if (b_showDerbyDescription){
			yield return new WaitForSeconds(3);//Let read it
			// Puts the icon at the end of the track for the results.
			i_derbyProgress=274;
			s_lineEvents.Shift();
			s_lineEvents.Add(dictionary.GetWord("M_DerbyResult",profile.language,2));
			s_eventsText=s_lineEvents;
			
			// Announces places from 10 down to 1, one every 3 seconds; tied horses each get a
			// line, and the icon shows the place being announced.
			for (int k=10;k>=1;k--){
				if (b_showDerbyDescription){
					yield return new WaitForSeconds(3);//Let read it
					for (int m=0;m<=9;m++){
						if (o_competitors[m].i_realResult==k){
							s_lineEvents.Shift();
							s_lineEvents.Add(dictionary.GetWord("M_Place"+k,profile.language,2) + " " + o_competitors[m].s_name);
							s_eventsText=s_lineEvents;
						}
					}
					
					switch (k){
						case 1:
							t_resultIcon=t_place1Icon;
							break;
						case 2:
							t_resultIcon=t_place2Icon;
							break;
						case 3:
							t_resultIcon=t_place3Icon;
							break;
						case 4:
							t_resultIcon=t_place4Icon;
							break;
						case 5:
							t_resultIcon=t_place5Icon;
							break;
						case 6:
							t_resultIcon=t_place6Icon;
							break;
						case 7:
							t_resultIcon=t_place7Icon;
							break;
						case 8:
							t_resultIcon=t_place8Icon;
							break;
						case 9:
							t_resultIcon=t_place9Icon;
							break;
						case 10:
							t_resultIcon=t_place10Icon;
							break;
					}
				}
			}
		}
		// This final wait runs even after the window is closed, and then music and window are
		// switched off.
		yield return new WaitForSeconds(3);//Let read it
		b_showDerbyDescription=false;
		go_music.SendMessage("RaceMusic",false);
	}
	
	//
	public virtual void  RandomDerbyEvent (int ai_horseID){
		int i_eventID=0;
		String []s_event=null;
		int i_modifier=0;
		float f_tempSummary=0;
		int i_min=0;
		int i_max=0;
		String s_lastEventTemp=String.Empty;
		
		// Redraws while the new event falls in the same sign group as this horse's last one; the
		// initial -1 maps to "--", so the first draw is kept.
		i_eventID=UnityEngine.Random.Range(0,15);
		while (GetEventType(o_competitors[ai_horseID].i_lastEventID)==GetEventType(i_eventID)){
			i_eventID=UnityEngine.Random.Range(0,15);
		}
		
		o_competitors[ai_horseID].i_lastEventID=i_eventID;
		s_event=s_allDerbyEvents[i_eventID].Split(',');
		i_modifier=int.Parse(s_event[1]);
		f_tempSummary=o_competitors[ai_horseID].f_summary + i_modifier;
		// i_min gets the larger of old and new summary and i_max the smaller, both truncated, e.g.
		// 80.6 with -7 gives 80 and 73.
		i_min=(int)(f_tempSummary<=o_competitors[ai_horseID].f_summary?o_competitors[ai_horseID].f_summary:f_tempSummary);
		i_max=(int)(f_tempSummary<=o_competitors[ai_horseID].f_summary?f_tempSummary:o_competitors[ai_horseID].f_summary);
		
		o_competitors[ai_horseID].f_summary+=i_modifier;
		s_lastEventTemp= s_stories[i_idx*7].Substring(0,(s_stories[i_idx*7]).Length-2);
		// Key is "E", event index, derby prefix and modifier, then the horse ID, e.g. event 3 for
		// horse 4 yields "E3<prefix>-7,4".
		s_derbyEvents.Add(String.Concat("E",i_eventID.ToString(),s_lastEventTemp,s_event[1],",",Convert.ToString(ai_horseID)));
			
		if (ai_horseID==0){
			i_playerEvents+=1;
		}
		// A rival strictly between old and new summary was passed or overtook; such entries are
		// tagged 0 and are therefore shown even when a rival caused them.
		if (SearchCompetitorBetween(ai_horseID,i_min,i_max)){
			if (int.Parse(s_event[1])<0){
				s_derbyEvents.Add("E" + s_lastEventTemp + "Forward,0," + s_secondHorseName);
				i_playerEvents+=1;
			}
			if (int.Parse(s_event[1])>0){
				s_derbyEvents.Add("E" + s_lastEventTemp + "Backward,0," + s_secondHorseName);
				i_playerEvents+=1;
			}
		}
	}
	
	public virtual String GetEventType (int ai_eventID){
		String s=null;
		// Unmatched IDs above 14 return null.
		if (ai_eventID<0) s= "--";
		if ((ai_eventID>=0) && (ai_eventID<=5)) s= "-";
		if ((ai_eventID>=6) && (ai_eventID<=8)) s= "0";
		if ((ai_eventID>=9) && (ai_eventID<=14)) s= "+";
		return s;
	}
	
	//
	public virtual void  SwapCompetitors (int ai_idx1, int ai_idx2){
		int i_oldResult;
		// Only the final places swap; summaries stay unchanged.
		i_oldResult=o_competitors[ai_idx1].i_realResult;
		o_competitors[ai_idx1].i_realResult=o_competitors[ai_idx2].i_realResult;
		o_competitors[ai_idx2].i_realResult=i_oldResult;
	}

	public virtual int  FindCompetitor (int ai_place){
		int i=0;
		// Returns 10 when no horse holds that place, which ties can cause.
		while (i<10 && o_competitors[i].i_realResult!=ai_place){
			i++;
		}
		return i;
	}
	
	
	
	//
	public virtual void  SetAnswer (bool ab_answer){
		if (ab_answer) {//Accept
			// ApplyEnabled may post warnings; on success Apply runs as a coroutine, and b_selected
			// blocks further ShowWindow calls.
			if (ApplyEnabled ()){
				StartCoroutine(Apply ());
				b_selected=true;
				if (!b_questDerby) {
					go_music.SendMessage("RaceMusic",true);
				}
			} else {
				b_selected=false;
			}
		} else {//Decline
			b_selected=false;
		}
		// Cleared either way, so the next Refresh won't regenerate competitors.
		b_showstory=false;
	}
	
	//
	public virtual void  SetDerbyWeather (String as_weather){
		s_derbyWeather=as_weather;
	}
	
	//
	public virtual void  ShowWindow (String as_type){
		String s_text=String.Empty;
		bool b_success=default(bool);
		
		// Needs a selected horse, a non-empty list, and no accepted choice pending.
		if (properties.g_horse!=null && s_stories.Length>0 && !b_selected){
			
			switch (as_type){
				case "SelectQuest":
					// Completion is looked up only for quests not completed by default; otherwise
					// false is sent.
					if (!properties.GetDefaultCompletedQuest(s_stories[i_idx*7])){
						b_success=properties.GetCompletedQuest(s_stories[i_idx*7]);
					};
					s_text=dictionary.GetWord("M_Quest",profile.language,2)+";";
					s_text=s_text +s_stories[i_idx*7+2]+";"+s_stories[i_idx*7+3] + ";" + b_success + ";" + s_stories[i_idx*7+6] + ";" + s_stories[i_idx*7+1];
						
					go_tutorial.SendMessage("InitSelectQuest",s_text);
					go_tutorial.SendMessage("RegisterCaller",this.gameObject);
					break;
				case "SelectDerby":
					// Rebuilds competitors on every derby view and passes the list to the tutorial
					// object.
					GenerateCompetitors(s_stories[i_idx*7]);
					go_tutorial.SendMessage("RegisterCompetitors",o_competitors);
					s_text=dictionary.GetWord("M_Derby",profile.language,2)+";";
					s_text=s_text +s_stories[i_idx*7+2]+";"+s_stories[i_idx*7+3];
					
					go_tutorial.SendMessage("InitSelectDerby",s_text);
					go_tutorial.SendMessage("RegisterCaller",this.gameObject);
					break;
				case "SelectTraining":
					s_text=dictionary.GetWord("M_Training",profile.language,2)+";";
					s_text=s_text +dictionary.GetWord("M_"+s_stories[i_idx*7],profile.language,2)+";";
					s_text=s_text +s_stories[i_idx*7+3];
					go_tutorial.SendMessage("InitSelectTraining",s_text);
					go_tutorial.SendMessage("RegisterCaller",this.gameObject);
					break;
			}
			// Marks a window as shown, which lets Refresh rebuild competitors.
			b_showstory=true;
		}
	}
	
	//Find competitor between from and to
	public virtual bool SearchCompetitorBetween (int ai_horseID, int ai_from, int ai_to){
		bool b_found=false;
		for (int i=0;i<10;i++){
			if (i!=ai_horseID){
				// Matches summaries strictly between ai_to and ai_from; the last match in index
				// order names s_secondHorseName.
				if (!(o_competitors[i].f_summary>=ai_from)){
					if (!(o_competitors[i].f_summary<=ai_to)){
						s_secondHorseName=o_competitors[i].s_name;
						b_found=true;
					}
				}
			}
		}
		return b_found;
	}
	
	//Competition
	public virtual int GetHorsePosition (int ai_horseID){
		int i=1;
		for (int i_a=0;i_a<10;i_a++){
			if (ai_horseID!=i_a){
				// Position is 1 plus the count of strictly higher summaries, the same rule used
				// for ranking.
				if (!(o_competitors[ai_horseID].f_summary>=o_competitors[i_a].f_summary)){
					i=i+1;
				}
			}
		}
		return i;
	}
	
	public virtual void  Main (){}
}
