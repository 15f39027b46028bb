/*
 * Cross-fades a building's material between the texture named by s_summer and its "Snow" variant
 * when the shared season changes to or from Winter. Start loads the current season's texture into
 * _MainTex with the blend at 0. Update polls profile.s_season, starts SeasonChange on a change,
 * and moves _Diff2Diff toward 1 or 0 depending on the sign of f_dir. SeasonChange flips f_dir and
 * puts the new texture in the slot being faded to.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class buildingSeason : MonoBehaviour {
	private GameObject prof;
	private profile properties;
	private System.Object s_season;
	private Texture t_texture;
	private float f_dir;
	private float f_value;
	public string s_summer;
	
	public virtual void Start() {
		prof = GameObject.Find("profile");
		properties = ((profile)(prof.GetComponent(typeof(profile))));
		s_season = profile.s_season;
		// Starts negative so the first SeasonChange flips it to +0.2, giving a 5 second fade (1 /
		// 0.2).
		f_dir = -0.2f;
		f_value = 0;
		if ((profile.s_season) == "Winter") {
			t_texture = ((Texture)Resources.Load((s_summer) + ("Snow")));
		}
		else {
			t_texture = ((Texture)Resources.Load(s_summer));
		}
		renderer.material.SetFloat("_Diff2Diff", f_value);
		renderer.material.SetTexture("_MainTex", t_texture);
	}
	
	public virtual void Update() {
		if ((s_season) != (profile.s_season)) {
			StartCoroutine(SeasonChange());
		}
		// Runs only while fading forward (f_dir > 0) and below 1; on reaching 1 the old texture in
		// _MainTex is dropped.
		if (!((f_value >= 1) || (f_dir <= 0))) {
			f_value += (f_dir * Time.deltaTime);
			renderer.material.SetFloat("_Diff2Diff", f_value);
			if ((f_value) >= 1) {
				renderer.material.SetTexture("_MainTex", null);
			}
		}
		// Mirror case for f_dir < 0: fades back to 0, then drops _MainTex2.
		if (!((f_value <= 0) || (f_dir >= 0))) {
			f_value += (f_dir * Time.deltaTime);
			renderer.material.SetFloat("_Diff2Diff", f_value);
			if ((f_value) <= 0) {
				renderer.material.SetTexture("_MainTex2", null);
			}
		}
	}
	
	public virtual IEnumerator SeasonChange() {
		string s_prevSeason = ((string)s_season);
		// Updated before any yield, so Update does not start another coroutine on the frames spent
		// waiting.
		s_season = profile.s_season;
		if (((profile.s_season) == "Winter") || ((s_prevSeason) == "Winter")) {
			// The integer Range excludes 10, so the swap waits 0 to 9 frames.
			int i_rand = UnityEngine.Random.Range(0, 10);
			for (int i = 0; i < i_rand; i++) {
				yield return null;
			}
			if ((profile.s_season) == "Winter") {
				t_texture = ((Texture)Resources.Load((s_summer) + ("Snow")));
			}
			else {
				t_texture = ((Texture)Resources.Load(s_summer));
			}
			f_dir *= -1;
			if ((f_dir) > 0) {
				renderer.material.SetTexture("_MainTex2", t_texture);
			}
			else {
				renderer.material.SetTexture("_MainTex", t_texture);
			}
		}
	}
}
