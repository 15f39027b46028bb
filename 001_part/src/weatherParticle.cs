using UnityEngine;

// Weather particle instantiation.
[System.Serializable]
public class weatherParticle : MonoBehaviour
{
    // Currently playing.
    private bool b_playing;

    // Particle.
    private GameObject go_particle;

    // Corresponding season and weather.
    public e_season season;
    public e_weather weather;

    // Use this for initialization
    public void Start()
    {
        // Keeps the last child; with no children go_particle stays null and Update throws.
        foreach (Transform tr_child in transform)
        {
            go_particle = tr_child.gameObject;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Check if we should play.
        if((!b_playing && profile.s_season == season.ToString() && profile.s_weather == weather.ToString()) ||
            (profile.s_season == season.ToString() && this.weather.ToString() == "All") || season.ToString() == "All")
        {
            // With season All this branch runs every frame; the check below turns emission off
            // again when the weather differs.
            b_playing = true;
            go_particle.particleEmitter.emit = true;
        }
        // We are currently playing.
        if(b_playing)
        {
            // Check if we should still be playing.
            if(season.ToString() == "All")
            {
                if(this.weather.ToString() != "All" && this.weather.ToString() != profile.s_weather)
                {
                    b_playing = false;
                    go_particle.particleEmitter.emit = false;
                }
            }
            else
            {
                // A season mismatch stops emission even when weather is All.
                if(season.ToString() != profile.s_season)
                {
                    b_playing = false;
                    go_particle.particleEmitter.emit = false;
                }
                else if(this.weather.ToString() != "All" && this.weather.ToString() != profile.s_weather)
                {
                    b_playing = false;
                    go_particle.particleEmitter.emit = false;
                }
            }
        }
    }
}
