/*
 * Fades a bush between "Bush/SmallTree_" textures, with Spring reusing the Summer one, but only
 * when b_fade is set. LoadTexture puts the new texture in _MainTex if that slot is empty,
 * otherwise in _MainTex2. Update reverses f_direction on each season change and steps _Diff2Diff
 * over f_fadeTime seconds, then clears the slot it faded away from.
 */
using UnityEngine;

[System.Serializable]
public class bush : MonoBehaviour {
	public bool b_fade = false;
	public float f_fadeTime;
	private float f_value;
	private string s_seasonSave;
	private bool b_fade2;
	private float f_direction;
	
	public bush() {
		f_direction = 1;
	}
	
	public virtual void Start() {
		s_seasonSave = profile.s_season;
		// Set to -1 so the first season change flips it to +1, fading toward _MainTex2.
		f_direction = -1;
		LoadTexture();
	}
	
	public virtual void Update() {
		if (b_fade) {
			if ((s_seasonSave) != (profile.s_season)) {
				s_seasonSave = profile.s_season;
				LoadTexture();
				b_fade2 = true;
				f_direction *= -1;
			}
			if (b_fade2) {
				// With f_fadeTime 2, each frame moves deltaTime / 2, so a full fade takes 2
				// seconds.
				f_value += ((f_direction * Time.deltaTime) * 1 / f_fadeTime);
				renderer.material.SetFloat("_Diff2Diff", f_value);
				if ((f_direction) > 0) {
					if ((f_value) >= 1) {
						b_fade2 = false;
						renderer.material.SetTexture("_MainTex", null);
					}
				}
				else {
					if ((f_value) <= 0) {
						b_fade2 = false;
						renderer.material.SetTexture("_MainTex2", null);
					}
				}
			}
		}
	}
	
	public virtual void LoadTexture() {
		string s_season = null;
		Texture t_texture = null;
		switch (profile.s_season) {
			case "Spring":
				s_season = "Summer";
				break;
			default:
				s_season = profile.s_season;
				break;
		}
		t_texture = ((Texture)Resources.Load(("Bush/SmallTree_") + (s_season)));
		if ((renderer.material.GetTexture("_MainTex")) == null) {
			renderer.material.SetTexture("_MainTex", t_texture);
		}
		else {
			renderer.material.SetTexture("_MainTex2", t_texture);
		}
	}
}
