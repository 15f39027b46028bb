using UnityEngine;

// Controls weather.
[System.Serializable]
public class weatherControlFarm : MonoBehaviour
{
    // Current weather.
    private string s_weather;
    /// <summary>
    /// Season is tracked too, so a season change alone also swaps the weather.
    /// </summary>
    private string s_weatherSeason;
    private GameObject go_weather;

    // Weather definitions (stored in Resources folder)
    public GameObject[]go_springWeather;
    public GameObject[]go_summerWeather;
    public GameObject[]go_fallWeather;
    public GameObject[]go_winterWeather;

    // Use this for initialization
    public void Start()
    {
        // Create current weather.
        s_weather = profile.s_weather;
        s_weatherSeason = profile.s_season;
        // NewWeather reads profile.s_weather and profile.s_season itself; the argument is not used
        // for the lookup.
        NewWeather(s_weather);

        // Start checking for weather.
        InvokeRepeating("WeatherCheck", 0.25f, 0.25f);
    }

    // Checks if the weather has been changed.
    public void WeatherCheck()
    {
        // Polled every 0.25 seconds from InvokeRepeating rather than every frame.
        if(profile.s_weather != s_weather || profile.s_season != s_weatherSeason)
        {
            // Record new weather.
            s_weather = profile.s_weather;
            s_weatherSeason = profile.s_season;
            NewWeather(s_weather);
        }
    }

    // Activate the new weather.
    public void NewWeather(string as_weather)
    {
        // Only Spring, Summer, Fall and Winter are handled; any other season activates nothing,
        // though the old weather has already been sent Destroy.
        string s_season;
        int i;

        // Store WS weather to reduce rebound code.
        string ws_weather = profile.s_weather;   

        // Check if there is some current weather.
        if(go_weather != null)
            go_weather.BroadcastMessage("Destroy");

        // Store season to reduce rebound code.
        s_season = profile.s_season;

        // Check season and activate new weather.
        if(s_season == "Spring")
        {
            // Matches by GameObject name against the weather string and stops at the first hit.
            // With no match go_weather keeps the old object, which is sent Destroy again on the
            // next change.
            for(i = 0; i < go_springWeather.Length; i++)
            {
                if(go_springWeather[i].name == ws_weather)
                {
                    // Activating runs weather.OnEnable, which restarts emitters on a previously
                    // used object.
                    go_springWeather[i].SetActive(true);
                    go_weather = go_springWeather[i];
                    break;
                }
            }
        }
        else if(s_season == "Summer")
        {
            for(i = 0; i < go_summerWeather.Length; i++)
            {
                if(go_summerWeather[i].name == ws_weather)
                {
                    go_summerWeather[i].SetActive(true);
                    go_weather = go_summerWeather[i];
                    break;
                }
            }
        }
        else if(s_season == "Fall")
        {
            for(i = 0; i < go_fallWeather.Length; i++)
            {
                if(go_fallWeather[i].name == ws_weather)
                {
                    go_fallWeather[i].SetActive(true);
                    go_weather = go_fallWeather[i];
                    break;
                }
            }
        }
        else if(s_season == "Winter")
        {
            for(i = 0; i < go_winterWeather.Length; i++)
            {
                if(go_winterWeather[i].name == ws_weather)
                {
                    go_winterWeather[i].SetActive(true);
                    go_weather = go_winterWeather[i];
                    break;
                }
            }
        }
    }

    // Check again when enabled after a stop (Start checks first).
    public void OnEnable()
    {
        // s_weather is null on the first enable because OnEnable runs before Start; skipping it
        // keeps Start's InvokeRepeating from being doubled.
        if(s_weather != null)
            InvokeRepeating("WeatherCheck", 0.25f, 0.25f);
    }

    // Throw in some cleanup.
    public void OnDisable()
    {
        // Stops polling while disabled; OnEnable resumes it.
        CancelInvoke("WeatherCheck");
    }
}
