/*
 * Shows a rainbow that fades in and then out, and rewards one click per profile. Its tint alpha
 * rises at 0.25 per second to 0.5 and then falls back to zero. After 4 seconds, once its sound has
 * stopped, the parent object is destroyed and the profile's b_rainbowExist flag is cleared.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class rainbow
	: MonoBehaviour {
	private float f_fadeSpeed;

	private Color c_tintColor;

	private GameObject prof;

	private profile properties;

	private float f_time;

	private bool b_fade = true;

	private GameObject go_tutorial;

	public virtual void Start () {
		this.prof = GameObject.Find("profile");
		this.properties = this.prof.GetComponent<profile>();
		this.go_tutorial = GameObject.Find("Tutorial");
		this.f_time = 4f;
		this.f_fadeSpeed = 0.25f;
		this.c_tintColor = this.renderer.material.GetColor("_TintColor");
	}
	
	public virtual void Update () {
		// b_fade turns false once alpha reaches 0.5. For example, starting at 0 that takes 2
		// seconds, and the fade-out then takes another 2.
		if (this.c_tintColor.a < 0.5f && this.b_fade) {
			this.c_tintColor.a += this.f_fadeSpeed * Time.deltaTime;
			this.renderer.material.SetColor("_TintColor", this.c_tintColor);
			if (this.c_tintColor.a >= 0.5f) {
				this.b_fade = false;
			}
		}
		if (this.c_tintColor.a > 0 && !this.b_fade) {
			this.c_tintColor.a -= this.f_fadeSpeed * Time.deltaTime;
			this.renderer.material.SetColor("_TintColor", this.c_tintColor);
		}
		this.f_time -= Time.deltaTime;
		// Waiting for the audio means a click just before the timer expires delays destruction
		// until the sound finishes.
		if (this.f_time < 0 && !this.audio.isPlaying) {
			UnityEngine.Object.Destroy((this.transform.parent).gameObject);
			this.properties.b_rainbowExist = false;
		}
	}
	
	public virtual void OnMouseDown () {
		string s_text = null;
		// b_rainbow is kept on the profile, so later clicks do nothing. The tutorial text is two
		// dictionary words joined by ';'.
		if (!this.properties.b_rainbow) {
			this.properties.b_rainbow = true;
			this.audio.volume = profile.f_soundVolume;
			this.audio.Play();
			this.properties.go_showInfo.SendMessage("AddInfo", "Rainbow_icon,-1,100");
			s_text = string.Concat(dictionary.GetWord("M_Rainbow", profile.language, 2), ";", dictionary.GetWord("M_FoundRainbow", profile.language, 2));
			if (profile.b_tutorial) {
				this.go_tutorial.SendMessage("InitTutorial", s_text);
			}
		}
	}
	
	public virtual void Main () {
	}
	
}
