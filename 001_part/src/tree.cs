/*
 * Drives one tree's seasonal look, its sway animation and an optional swinging shadow, using the
 * static season, weather and building values on profile. Start sets the branches and the trunk's
 * "_Diff2Diff" shader value to the finished state of the current season; a parent name containing
 * "_ios" instead swaps textures, and on that path Update does nothing. On the Farm building,
 * Update compares profile.s_season with a cached copy each frame, raises a flag for the new season
 * and calls that season's method every frame until it clears the flag. Winter, Spring and Fall
 * step the shared f_fade from 0 to 1, while Summer only resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class tree : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	private Transform tr_treeTrunk;
	private Transform tr_treeBranchA;
	private Transform tr_treeBranchB;
	private string s_season;
	private bool b_winter;
	private bool b_spring;
	private bool b_summer;
	private bool b_fall;
	/// <summary>
	/// Fade speed per second, so a 0 to 1 ramp takes about 1 / 0.2 = 5 seconds.
	/// </summary>
	private float f_value = 0.2f;
	private float f_fade;
	private string s_weather;
	private string s_currentAnim;
	private bool b_seasonFade;
	private Transform tr_shadowRoot;
	private float f_tRotation;
	private float f_deg;
	private float f_rotate;
	private float f_time;
	/// <summary>
	/// Working countdowns, copied from f_winterDelay and f_summerDelay in Start and restored from
	/// them when a transition ends.
	/// </summary>
	private float f_winterDelay1;
	private float f_summerDelay1;
	private float f_winterDelay;
	private float f_summerDelay = 1;
	public bool b_rotate;
	public int i_minAngle;
	public int i_maxAngle;
	private bool b_ios;
	public Texture t_Awinter;
	public Texture t_Aspring;
	public Texture t_Bsummer;
	public Texture t_Bfall;

	public virtual System.Collections.IEnumerator Start()
	{
		// Needs a parent, whose name also selects the texture-swap path.
		b_ios = this.transform.parent.name.Contains("_ios");
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		f_winterDelay1 = f_winterDelay;
		f_summerDelay1 = f_summerDelay;
		// If several children are named ShadowRoot, the last one is kept.
		foreach (Transform child in this.transform.parent)
		{
			if (child.name == "ShadowRoot")
			{
				tr_shadowRoot = child;
			}
		}
		// Only on the Farm do seasons and weather change after Start.
		b_seasonFade = profile.currentBuilding == "Farm";
		tr_treeTrunk = this.transform.Find("TreeAMesh");
		tr_treeBranchA = this.transform.Find("BranchA");
		tr_treeBranchB = this.transform.Find("BranchB");
		s_season = profile.s_season;
		s_weather = profile.s_weather;
		// Seeds the shadow swing phase, so it depends on the profile's seconds value.
		f_time = profile.i_seconds;
		// This path hides the unused branch and starts no animation.
		if (b_ios)
		{
			if (s_season == "Winter")
			{
				tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", 1);
				tr_treeBranchA.renderer.material.SetTexture("_MainTex", t_Awinter);
				tr_treeBranchB.gameObject.SetActive(false);
			}
			else if (s_season == "Spring")
			{
				tr_treeBranchA.renderer.material.SetTexture("_MainTex", t_Aspring);
				tr_treeBranchB.gameObject.SetActive(false);
			}
			else if (s_season == "Summer")
			{
				tr_treeBranchA.gameObject.SetActive(false);
				tr_treeBranchB.renderer.material.SetTexture("_MainTex", t_Bsummer);
			}
			else if (s_season == "Fall")
			{
				tr_treeBranchA.gameObject.SetActive(false);
				tr_treeBranchB.renderer.material.SetTexture("_MainTex", t_Bfall);
			}
		}
		else
		{
			// Each case leaves one branch opaque and the other transparent and inactive, matching
			// what the transition methods leave behind, so the next transition starts from these
			// values.
			if (s_season == "Winter")
			{
				tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", 1);
				Color branchAColor = tr_treeBranchA.renderer.material.color;
				branchAColor.a = 1;
				tr_treeBranchA.renderer.material.color = branchAColor;
				tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", 0);
				Color branchBColor = tr_treeBranchB.renderer.material.color;
				branchBColor.a = 0;
				tr_treeBranchB.renderer.material.color = branchBColor;
				tr_treeBranchB.gameObject.SetActive(false);
			}
			else if (s_season == "Spring")
			{
				Color branchAColor = tr_treeBranchA.renderer.material.color;
				branchAColor.a = 1;
				tr_treeBranchA.renderer.material.color = branchAColor;
				tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", 1);
				Color branchBColor = tr_treeBranchB.renderer.material.color;
				branchBColor.a = 0;
				tr_treeBranchB.renderer.material.color = branchBColor;
				tr_treeBranchB.gameObject.SetActive(false);
			}
			else if (s_season == "Summer")
			{
				Color branchAColor = tr_treeBranchA.renderer.material.color;
				branchAColor.a = 0;
				tr_treeBranchA.renderer.material.color = branchAColor;
				tr_treeBranchA.gameObject.SetActive(false);
				Color branchBColor = tr_treeBranchB.renderer.material.color;
				branchBColor.a = 1;
				tr_treeBranchB.renderer.material.color = branchBColor;
				tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", 0);
			}
			else if (s_season == "Fall")
			{
				Color branchAColor = tr_treeBranchA.renderer.material.color;
				branchAColor.a = 0;
				tr_treeBranchA.renderer.material.color = branchAColor;
				tr_treeBranchA.gameObject.SetActive(false);
				Color branchBColor = tr_treeBranchB.renderer.material.color;
				branchBColor.a = 1;
				tr_treeBranchB.renderer.material.color = branchBColor;
				tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", 1);
			}
			this.animation.wrapMode = WrapMode.Loop;
			if (b_seasonFade)
			{
				s_currentAnim = GetWeatherAnim(s_weather);
			}
			else
			{
				s_currentAnim = "Wind";
			}
			// A random 0 to 1 second wait keeps neighbouring trees from swaying in step.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0, 1.0f));
			this.animation.Play(s_currentAnim);
		}
	}

	public virtual void Update()
	{
		if (b_ios)
		{
			return;
		}
		string weatherAnim = null;
		// A season change sets only its own flag and clears none, so an unfinished transition
		// keeps running alongside the new one.
		if (b_seasonFade)
		{
			if (profile.s_season == "Winter" && s_season != "Winter")
			{
				s_season = profile.s_season;
				b_winter = true;
			}
			if (profile.s_season == "Spring" && s_season != "Spring")
			{
				s_season = profile.s_season;
				b_spring = true;
			}
			if (profile.s_season == "Summer" && s_season != "Summer")
			{
				s_season = profile.s_season;
				b_summer = true;
			}
			if (profile.s_season == "Fall" && s_season != "Fall")
			{
				s_season = profile.s_season;
				b_fall = true;
			}
		}
		// The winter countdown runs only while the winter transition is active. With the default
		// delay of 0, branch B starts fading at once.
		if (b_winter && f_winterDelay1 > 0)
		{
			f_winterDelay1 -= Time.deltaTime;
		}
		if (b_winter)
		{
			Winter();
		}
		if (b_spring)
		{
			Spring();
		}
		if (b_summer && f_summerDelay1 > 0)
		{
			f_summerDelay1 -= Time.deltaTime;
		}
		if (b_summer)
		{
			Summer();
		}
		if (b_fall)
		{
			Fall();
		}
		// The weather crossfade lasts 3 seconds and is skipped when both weathers map to the same
		// clip, for example Rain to Snow, which both give "Wind".
		if (!b_ios && s_weather != profile.s_weather && b_seasonFade)
		{
			s_weather = profile.s_weather;
			weatherAnim = GetWeatherAnim(s_weather);
			if (s_currentAnim != weatherAnim)
			{
				s_currentAnim = weatherAnim;
				this.animation.CrossFade(weatherAnim, 3.0f);
			}
		}
		if (b_rotate)
		{
			// The angle is read before f_time advances and grows one degree per second, so a full
			// swing cycle takes 360 seconds. At f_time 0, sin(225°) ≈ -0.707 gives t ≈ 0.146, near
			// i_minAngle.
			f_deg = 225 + (f_time * 1);
			f_time += Time.deltaTime;
			f_tRotation = (Mathf.Sin((f_deg * Mathf.Deg2Rad)) + 1) / 2;
			// Only the Z angle is blended between i_minAngle and i_maxAngle, and the current X and
			// Y are kept.
			tr_shadowRoot.localRotation = Quaternion.Lerp(Quaternion.Euler(tr_shadowRoot.localEulerAngles.x, tr_shadowRoot.localEulerAngles.y, i_minAngle), Quaternion.Euler(tr_shadowRoot.localEulerAngles.x, tr_shadowRoot.localEulerAngles.y, i_maxAngle), f_tRotation);
		}
	}

	/// <summary>
	/// The trunk's "_Diff2Diff" ramps up with f_fade and branch A's alpha rises, while branch B's
	/// alpha falls once the countdown reaches zero. The transition ends only when f_fade reaches 1
	/// and branch B's alpha is at or below 0. It then hides B, resets f_fade and rearms the
	/// countdown.
	/// </summary>
	public virtual void Winter()
	{
		if (!b_ios)
		{
			tr_treeBranchA.gameObject.SetActive(true);
		}
		f_fade += f_value * Time.deltaTime;
		tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", f_fade);
		if (!b_ios)
		{
			Color branchAColor = tr_treeBranchA.renderer.material.color;
			branchAColor.a = branchAColor.a + (f_value * Time.deltaTime);
			tr_treeBranchA.renderer.material.color = branchAColor;
		}
		if (!(f_winterDelay1 > 0))
		{
			Color branchBColor = tr_treeBranchB.renderer.material.color;
			branchBColor.a = branchBColor.a - (f_value * Time.deltaTime);
			tr_treeBranchB.renderer.material.color = branchBColor;
		}
		if (f_fade >= 1)
		{
			if (tr_treeBranchB.renderer.material.color.a <= 0)
			{
				f_fade = 0;
				tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", 0);
				tr_treeBranchB.gameObject.SetActive(false);
				b_winter = false;
				f_winterDelay1 = f_winterDelay;
			}
		}
	}

	/// <summary>
	/// The trunk value ramps from 1 down toward 0 while branch A's value ramps up. The values
	/// written use f_fade before this frame's step.
	/// </summary>
	public virtual void Spring()
	{
		tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", 1 - f_fade);
		if (!b_ios)
		{
			tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", f_fade);
		}
		f_fade += f_value * Time.deltaTime;
		if (f_fade >= 1)
		{
			f_fade = 0;
			b_spring = false;
		}
	}

	/// <summary>
	/// Branch B becomes active and fades in at once, while branch A fades out only after the summer
	/// countdown (default 1 second) runs out. Off iOS, the transition ends when B is opaque and A
	/// is transparent, and A is then hidden. On iOS, B reaching full alpha is enough.
	/// </summary>
	public virtual void Summer()
	{
		tr_treeBranchB.gameObject.SetActive(true);
		if (!b_ios && !(f_summerDelay1 > 0))
		{
			Color branchAColor = tr_treeBranchA.renderer.material.color;
			branchAColor.a = branchAColor.a - (f_value * Time.deltaTime);
			tr_treeBranchA.renderer.material.color = branchAColor;
		}
		Color branchBColor = tr_treeBranchB.renderer.material.color;
		branchBColor.a = branchBColor.a + (f_value * Time.deltaTime);
		tr_treeBranchB.renderer.material.color = branchBColor;
		if (!b_ios)
		{
			if (tr_treeBranchB.renderer.material.color.a >= 1)
			{
				if (tr_treeBranchA.renderer.material.color.a <= 0)
				{
					f_fade = 0;
					tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", 0);
					tr_treeBranchA.gameObject.SetActive(false);
					b_summer = false;
					f_summerDelay1 = f_summerDelay;
				}
			}
		}
		else if (tr_treeBranchB.renderer.material.color.a >= 1)
		{
			f_fade = 0;
			b_summer = false;
			f_summerDelay1 = f_summerDelay;
		}
	}

	/// <summary>
	/// Only branch B's "_Diff2Diff" changes, ramping from 0 toward 1 over about 5 seconds.
	/// </summary>
	public virtual void Fall()
	{
		tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", f_fade);
		f_fade += f_value * Time.deltaTime;
		if (f_fade >= 1)
		{
			f_fade = 0;
			b_fall = false;
		}
	}

	/// <summary>
	/// "Storm" and "Blizzard" give "Storm", the other five listed weathers give "Wind", and any
	/// other string gives null.
	/// </summary>
	public virtual string GetWeatherAnim(string as_weather)
	{
		string weatherAnim = null;
		if (as_weather == "Sunny")
		{
			weatherAnim = "Wind";
		}
		else if (as_weather == "Fog")
		{
			weatherAnim = "Wind";
		}
		else if (as_weather == "Rainbow")
		{
			weatherAnim = "Wind";
		}
		else if (as_weather == "Rain")
		{
			weatherAnim = "Wind";
		}
		else if (as_weather == "Snow")
		{
			weatherAnim = "Wind";
		}
		else if (as_weather == "Storm")
		{
			weatherAnim = "Storm";
		}
		else if (as_weather == "Blizzard")
		{
			weatherAnim = "Storm";
		}
		return weatherAnim;
	}
}
