/*
 * Handles clicks on menu buttons, choosing the action by the clicked GameObject's name. Quest and
 * Derby set the story's quest flag, refresh it and open their selection window. Training A–D load
 * that training into the story and open the training window. DerbyMulti starts a multiplayer race
 * when the gate is open and otherwise asks its own object to show the gate GUI.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class questDerbySelect
	: MonoBehaviour {
	public GameObject go_story;

	private story sc_story;
	
	private GameObject go_levelLoader;

	private GameObject prof;

	private profile properties;

	public virtual void Start () {
		this.sc_story = this.go_story.GetComponent<story>();
		// Only the DerbyMulti button looks up the level loader and profile, because only its click
		// branch uses them.
		if (this.name== "DerbyMulti") {
			this.go_levelLoader = GameObject.Find("LevelLoader");
			this.prof = GameObject.Find("profile");
			if (this.prof != null) {
				this.properties = this.prof.GetComponent<profile>();
			}
		}
	}
	
	public virtual void OnMouseDown () {
		string s = this.name;
		if (s=="Quest") {
			this.sc_story.b_questDerby = true;
			this.sc_story.Refresh2(1);
			this.go_story.SendMessage("ShowWindow", "SelectQuest");
		} else if (s=="Derby") {
			this.sc_story.b_questDerby = false;
			this.sc_story.Refresh2(1);
			this.go_story.SendMessage("ShowWindow", "SelectDerby");
		} else if (s=="TrainingA") {
			this.go_story.SendMessage("LoadTraining", "TrainingA");
			this.go_story.SendMessage("ShowWindow", "SelectTraining");
		} else if (s=="TrainingB") {
			this.go_story.SendMessage("LoadTraining", "TrainingB");
			this.go_story.SendMessage("ShowWindow", "SelectTraining");
		} else if (s=="TrainingC") {
			this.go_story.SendMessage("LoadTraining", "TrainingC");
			this.go_story.SendMessage("ShowWindow", "SelectTraining");
		} else if (s=="TrainingD") {
			this.go_story.SendMessage("LoadTraining", "TrainingD");
			this.go_story.SendMessage("ShowWindow", "SelectTraining");
		} else if (s=="DerbyMulti") {
			if (RuntimeServices.ToBool(profile.b_gateOpen)) {
				// ","[0] is the char ','. The entry at the profile's box index is split on commas,
				// and its second field is stored as PlayerHorseType before MultiRace2 loads.
				string[] horseSplit = profile.horsesProperties[this.properties.boxIdx].Split(","[0]);
				PlayerPrefs.SetString("PlayerHorseType", horseSplit[1]);
				this.go_levelLoader.SendMessage("LoadLevelName", "MultiRace2");
			} else {
				this.gameObject.SendMessage("SetGateGUI", true);
			}
		}
	}
	
	public virtual void Main () {
	}
	
}
