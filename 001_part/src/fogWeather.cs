/*
 * Raises the global fog density toward a maximum while the shared weather is in the listed foggy
 * set. It lowers the density back to a minimum once the weather is no longer foggy.
 */
using System;
using UnityEngine;
using System.Collections;



[Serializable]
public class fogWeather : MonoBehaviour
{
    private bool b_active;
    public float f_minDensity;
    public float f_maxDensity;
    public string[] s_foggyWeathers;
    string s_prevWeather;
    ArrayList s_fogWeathers;

    public fogWeather()
    {
        s_fogWeathers = new ArrayList();
    }
    
    void Start()
    {
        RenderSettings.fogDensity = f_minDensity;

        foreach(string s_weather in s_foggyWeathers)
            s_fogWeathers.Add(s_weather);
    }

    void Update()
    {
        // fade in
        if(s_fogWeathers.Contains(profile.s_weather) && !b_active)
        {
            // Density moves 0.002 per second, so going from 0.01 to 0.03 takes 10 seconds.
            RenderSettings.fogDensity += 0.002f * Time.deltaTime;
            // This object's name marks that it raised the fog, so only then does the fade-out
            // branch run.
            s_prevWeather = this.name;
            if(RenderSettings.fogDensity >= f_maxDensity)
            {
                b_active = true;
                RenderSettings.fogDensity = f_maxDensity;
            }
        }

        // fade out
        if(!s_fogWeathers.Contains(profile.s_weather) && s_prevWeather == this.name)
        {
            RenderSettings.fogDensity -= 0.002f * Time.deltaTime;
            // Clearing b_active on every frame lets the fade-in resume if the weather turns foggy
            // again during the fade-out.
            b_active = false;
            if(RenderSettings.fogDensity <= f_minDensity)
            {
                s_prevWeather = string.Empty;
                RenderSettings.fogDensity = f_minDensity;
            }
        }
    }

    void Main ()
    {   
    }
}
