using UnityEngine;

// Controls weather.
[System.Serializable]
public class weatherControl : MonoBehaviour
{
    // Current weather.
    private string s_weather;
    private GameObject go_weather;

    private bool b_inside;

    // Use this for initialization
    public void Start()
    {
        // Any building other than Farm counts as inside.
        b_inside = profile.currentBuilding != "Farm";

        // Create current weather.
        s_weather = profile.s_weather;
        go_weather = NewWeather(s_weather);

        // Inside, the weather is created once and told to DestroyLoop; Update never replaces it.
        if(b_inside)
            go_weather.BroadcastMessage("DestroyLoop");
    }

        // Update is called once per frame.
    public void Update()
    {
        // Only a weather name change swaps objects; a season change alone keeps the current one.
        if(profile.s_weather != s_weather && !b_inside)
        {
            // Record new weather.
            s_weather = profile.s_weather;

            // Destroy weather and retrieve new weather.
            if(go_weather != null)
                go_weather.BroadcastMessage("Destroy");
            go_weather = NewWeather(s_weather);
        }
    }

    // Create a new weather object.
    public GameObject NewWeather(string as_weather)
    {
        // Loads Weather/<season>/<weather>; a missing prefab makes Resources.Load return null and
        // Instantiate throw.
        GameObject go_weather = null;

        // Load weather from file.
        go_weather = (GameObject)Instantiate(Resources.Load("Weather/" + profile.s_season + "/" + as_weather));
        go_weather.transform.parent = this.transform;
        go_weather.transform.localPosition = new Vector3(0, 0, 0);
        go_weather.transform.localRotation = Quaternion.identity;

        return go_weather;
    }
}
