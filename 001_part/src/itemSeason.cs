/*
 * Switches an object's texture between its summer and snow versions according to the profile's
 * season. Start loads the texture for the current season from Buildings/Textures, using the
 * material's starting texture name and appending Snow in winter. On the Farm only, Update watches
 * for a season change and cross-fades between the _MainTex and _MainTex2 slots through the
 * _Diff2Diff material value. In other buildings the texture set in Start stays.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class itemSeason : MonoBehaviour
{
    private GameObject prof;
    private profile properties;
    private object s_season;
    private Texture t_texture;
    private float f_dir;
    private float f_value;
    private string s_summer;
    private bool b_fade;

    public virtual void Start ()
    {
        prof = GameObject.Find("profile");
        if ((prof == null))
        {
            Destroy(this);
            return;
        }
        properties = (profile)prof.GetComponent(typeof(profile));
        // Every later load builds on this path and appends Snow for winter, so the material's
        // starting texture name is the base for both versions.
        s_summer = RuntimeServices.op_Addition("Buildings/Textures/", renderer.material.mainTexture.name);
        s_season = profile.s_season;
        b_fade = profile.currentBuilding == "Farm";
        f_dir = -0.2f;
        f_value = 0;
        var s_current = profile.s_season;
        switch (s_current)
        {
            case "Winter":
                t_texture = (Texture)Resources.Load(RuntimeServices.op_Addition(s_summer, "Snow"));
                break;
            default:
                t_texture = (Texture)Resources.Load(s_summer);
                break;
        }
        renderer.material.SetFloat("_Diff2Diff", f_value);
        renderer.material.SetTexture("_MainTex", t_texture);
        if (renderer.material.HasProperty("_MainTex2"))
            renderer.material.SetTexture("_MainTex2", null);
    }

    public virtual void Update ()
    {
        if (b_fade)
        {
            // SeasonChange stores the new season before its first yield, so each change starts it
            // only once.
            if (!RuntimeServices.EqualityOperator(s_season, profile.s_season))
                StartCoroutine_Auto(SeasonChange());
            // A positive f_dir raises f_value toward 1 and clears _MainTex when it gets there. A
            // negative one lowers it toward 0 and clears _MainTex2. At 0.2 per second, a full fade
            // takes about five seconds.
            if (!(f_value >= 1) && !(f_dir <= 0))
            {
                f_value += f_dir * Time.deltaTime;
                renderer.material.SetFloat("_Diff2Diff", f_value);
                if (f_value >= 1)
                    renderer.material.SetTexture("_MainTex", null);
            }
            if (!(f_value <= 0) && !(f_dir >= 0))
            {
                f_value += f_dir * Time.deltaTime;
                renderer.material.SetFloat("_Diff2Diff", f_value);
                if (f_value <= 0)
                    renderer.material.SetTexture("_MainTex2", null);
            }
        }
    }

    public virtual IEnumerator SeasonChange ()
    {
        string s_prevSeason = (string)s_season;
        s_season = profile.s_season;
        // Only changes into or out of Winter swap textures; other season changes leave them as
        // they are.
        if (profile.s_season == "Winter" || s_prevSeason == "Winter")
        {
            // Each object waits 0 to 9 frames, so objects in the same scene do not all switch on
            // the same frame.
            int i_rand = UnityEngine.Random.Range(0, 10);
            int i = 0;
            while (i < i_rand)
            {
                yield return null;
                i++;
            }
            var s_current = profile.s_season;
            switch (s_current)
            {
                case "Winter":
                    t_texture = (Texture)Resources.Load(RuntimeServices.op_Addition(s_summer, "Snow"));
                    break;
                default:
                    t_texture = (Texture)Resources.Load(s_summer);
                    break;
            }
            // Flipping the direction chooses the slot for the new texture: _MainTex2 when fading
            // up, _MainTex when fading down. Starting from -0.2, the first change fills _MainTex2.
            f_dir *= -1;
            if (f_dir > 0)
                renderer.material.SetTexture("_MainTex2", t_texture);
            else
                renderer.material.SetTexture("_MainTex", t_texture);
        }
    }

    public virtual void Main () {}
}
