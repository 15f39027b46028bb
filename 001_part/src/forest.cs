/*
 * Cross-fades four seasonal materials by their alpha to follow the shared season. Start makes the
 * current season's material fully opaque and the others transparent. On each season change, Update
 * raises the new season's alpha and lowers the preceding season's until the new one is opaque.
 */
using System;
using UnityEngine;


[Serializable]
public class forest : MonoBehaviour
{
    /// <summary>
    /// Season last seen by Update. It starts null, so the first frame begins a fade that ends at
    /// once, because Start already set that alpha to 1.
    /// </summary>
    private string s_season;
    private bool b_fade;
    /// <summary>
    /// The materials themselves are changed, so every renderer that uses one of them fades
    /// together.
    /// </summary>
    public Material m_spring;
    public Material m_summer;
    public Material m_fall;
    public Material m_winter;

    void Start()
    {
        // An unknown season string matches no case and leaves the material alphas as they are.
        switch(profile.s_season)
        {
            case "Spring":
                m_spring.color = new Color(m_spring.color.r, m_spring.color.g, m_spring.color.b, 1);
                m_summer.color = new Color(m_summer.color.r, m_summer.color.g, m_summer.color.b, 0);
                m_fall.color = new Color(m_fall.color.r, m_fall.color.g, m_fall.color.b, 0);
                m_winter.color = new Color(m_winter.color.r, m_winter.color.g, m_winter.color.b, 0);
                break;
            
            case "Summer":
                m_spring.color = new Color(m_spring.color.r, m_spring.color.g, m_spring.color.b, 0);
                m_summer.color = new Color(m_summer.color.r, m_summer.color.g, m_summer.color.b, 1);
                m_fall.color = new Color(m_fall.color.r, m_fall.color.g, m_fall.color.b, 0);
                m_winter.color = new Color(m_winter.color.r, m_winter.color.g, m_winter.color.b, 0);
                break;

            case "Fall":
                m_spring.color = new Color(m_spring.color.r, m_spring.color.g, m_spring.color.b, 0);
                m_summer.color = new Color(m_summer.color.r, m_summer.color.g, m_summer.color.b, 0);
                m_fall.color = new Color(m_fall.color.r, m_fall.color.g, m_fall.color.b, 1);
                m_winter.color = new Color(m_winter.color.r, m_winter.color.g, m_winter.color.b, 0);
                break;

            case "Winter":
                m_spring.color = new Color(m_spring.color.r, m_spring.color.g, m_spring.color.b, 0);
                m_summer.color = new Color(m_summer.color.r, m_summer.color.g, m_summer.color.b, 0);
                m_fall.color = new Color(m_fall.color.r, m_fall.color.g, m_fall.color.b, 0);
                m_winter.color = new Color(m_winter.color.r, m_winter.color.g, m_winter.color.b, 1);
                break;
        }
    }
    
    void Update()
    {
        if(profile.s_season != s_season)
        {
            b_fade = true;
            s_season = profile.s_season;
        }
        
        if(b_fade)
        {
            // Each case fades only from the season before it: Winter to Spring, Spring to Summer,
            // Summer to Fall and Fall to Winter. If a season is skipped, the skipped material
            // keeps its alpha. A season matching no case leaves b_fade true and changes nothing.
            switch(profile.s_season)
            {
                case "Spring":
                    // At 0.2 per second, a fade from alpha 0 to 1 takes about 5 seconds, and both
                    // alphas move by the same step each frame.
                    m_spring.color = new Color(m_spring.color.r, m_spring.color.g, m_spring.color.b, m_spring.color.a + (0.2f * Time.deltaTime));
                    m_winter.color = new Color(m_winter.color.r, m_winter.color.g, m_winter.color.b, m_winter.color.a - (0.2f * Time.deltaTime));
                    // When the incoming alpha reaches 1 the outgoing one may be slightly above or
                    // below 0, so it is forced to exactly 0 before the fade stops.
                    if(m_spring.color.a >= 1)
                    {
                        m_winter.color = new Color(m_winter.color.r, m_winter.color.g, m_winter.color.b, 0);
                        b_fade = false;
                    }
                    break;

                case "Summer":
                    m_summer.color = new Color(m_summer.color.r, m_summer.color.g, m_summer.color.b, m_summer.color.a + (0.2f * Time.deltaTime));
                    m_spring.color = new Color(m_spring.color.r, m_spring.color.g, m_spring.color.b, m_spring.color.a - (0.2f * Time.deltaTime));
                    if(m_summer.color.a >= 1)
                    {
                        m_spring.color = new Color(m_spring.color.r, m_spring.color.g, m_spring.color.b, 0);
                        b_fade = false;
                    }
                    break;
                
                case "Fall":
                    m_fall.color = new Color(m_fall.color.r, m_fall.color.g, m_fall.color.b, m_fall.color.a + (0.2f * Time.deltaTime));
                    m_summer.color = new Color(m_summer.color.r, m_summer.color.g, m_summer.color.b, m_summer.color.a - (0.2f * Time.deltaTime));
                    if(m_fall.color.a >= 1)
                    {
                        m_summer.color = new Color(m_summer.color.r, m_summer.color.g, m_summer.color.b, 0);
                        b_fade = false;
                    }
                    break;

                case "Winter":
                    m_winter.color = new Color(m_winter.color.r, m_winter.color.g, m_winter.color.b, m_winter.color.a + (0.2f * Time.deltaTime));
                    m_fall.color = new Color(m_fall.color.r, m_fall.color.g, m_fall.color.b, m_fall.color.a - (0.2f * Time.deltaTime));
                    if(m_winter.color.a >= 1)
                    {
                        m_fall.color = new Color(m_fall.color.r, m_fall.color.g, m_fall.color.b, 0);
                        b_fade = false;
                    }
                    break;
            }
        }
    }
    
    void Main ()
    {   
    }
}
