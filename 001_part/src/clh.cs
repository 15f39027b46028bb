/*
 * Sets up a training scene directly. Awake overwrites horse slot 1 with a fixed comma-separated
 * property line and selects box 1. Start waits briefly, sends NewGame to the profile object and
 * sets the training name. It then activates the pull object, then the training object, and after
 * another wait destroys the training object's children whose names end with ")".
 */
using System.Collections;
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable()]
public class clh : MonoBehaviour {
	private profile sc_profile;
	public GameObject go_profile;
	public GameObject go_pull;
	public GameObject go_training;
	public string s_trainingName;
	
	public virtual void Awake() {
		sc_profile = ((profile)(go_profile.GetComponent(typeof(profile))));
		// Field 7 holds the items, separated by ';' inside the one comma field.
		profile.horsesProperties[1] = ("Horse,Superhorse01,Nyihi,Superhorse01,Stable,0,0,GENE-AD-BC-AC-BC-DG-AC") + (";Blotter00;Feeder00;Bucket00;Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00;Shoe26;TrottleTrophy02;CoachDrivingTrophy02;CrossCountryTrophy02") + (",,0,0,2,0.5,100,85,200,200,200,200,200,0,0,100,0,,,Superhorse00Diff04");
		sc_profile.boxIdx = 1;
	}
	
	public virtual IEnumerator Start() {
		yield return new WaitForSeconds(0.1f);
		go_profile.SendMessage("NewGame");
		profile.currentTraining = s_trainingName;
		go_pull.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		go_training.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		// Walks the children of the training object's transform, destroying each match;
		// UnityRuntimeServices.Update is called after each destroy as the loop goes on.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(go_training.transform);
		while (enumerator.MoveNext()) {
			object o = enumerator.Current;
			Transform child = ((Transform)(o));
			if (child.name.EndsWith(")")) {
				Destroy(child.gameObject);
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
	}
}
