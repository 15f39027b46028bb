/*
 * A clickable clover that removes itself after four seconds unless clicked. A click cancels that
 * timer, sets profile.b_clover, clears b_cloverExist, sends a tutorial message in tutorial mode
 * and destroys the parent object.
 */
using UnityEngine;

public class clover : MonoBehaviour 
{
	private GameObject prof;
	private profile properties;
	private GameObject go_tutorial;
	
	// Use this for initialization
	void Start () 
	{
		prof=GameObject.Find("profile");
		properties=(profile)prof.GetComponent(typeof(profile));
		go_tutorial=GameObject.Find("Tutorial");
	
		Invoke("DeleteClover",4);
		audio.volume=profile.f_soundVolume;
	} // Start
	
	void OnMouseDown()
	{
		string s;
		
		CancelInvoke();
		profile.b_clover=true;
		properties.b_cloverExist=false;
		// Two dictionary entries joined by ';' make up the InitTutorial message.
		s=dictionary.GetWord("M_Clover",profile.language,2)+";"+dictionary.GetWord("M_FoundClover",profile.language,2);
		if(profile.b_tutorial) go_tutorial.SendMessage("InitTutorial",s);
		Destroy(transform.parent.gameObject);
	} // OnMouseDown
	
	void DeleteClover()
	{
		Destroy(gameObject);
		properties.b_cloverExist=false;
	} // DeleteClover
} // CLASS
