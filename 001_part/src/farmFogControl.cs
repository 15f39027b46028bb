/*
 * Switches weather effect objects on and off to follow the shared weather string. Start turns on
 * the object for the current weather, and whenever the weather changes Update turns off the object
 * for the previously saved weather before turning on the new one.
 */
using System;
using UnityEngine;



[Serializable]
public class farmFogControl : MonoBehaviour
{
    public GameObject go_sunny;
    public GameObject go_fog;
    public GameObject go_storm;
    public GameObject go_rainbow;
    public GameObject go_rain;
    public GameObject go_snow;
    public GameObject go_blizzard;
    /// <summary>
    /// Weather last applied by Update. It starts null, which matches no case, so the first change
    /// switches nothing off and enables the current weather again.
    /// </summary>
    string s_weatherSave;

    void Start()
    {
        SetWeatherFog(profile.s_weather, true);
    }
    
    void Update()
    {
        // fog/weather
        if(s_weatherSave != profile.s_weather)
        {
            SetWeatherFog(s_weatherSave, false);
            SetWeatherFog(profile.s_weather, true);
            s_weatherSave = profile.s_weather;
        }
    }

    void SetWeatherFog(string as_weather, bool ab_value)
    {
        switch(as_weather)
        {
            case "Sunny":
                go_sunny.SetActive(ab_value);
                break;
                
            case "Fog":
                go_fog.SetActive(ab_value);
                break;

            case "Storm":
                go_storm.SetActive(ab_value);
                break;

            case "Rainbow":
                go_rainbow.SetActive(ab_value);
                break;

            case "Rain":
                go_rain.SetActive(ab_value);
                break;

            case "Snow":
                go_snow.SetActive(ab_value);
                break;

            case "Blizzard":
                go_blizzard.SetActive(ab_value);
                break;
        }
    }

    void Main ()
    {
    }
}
