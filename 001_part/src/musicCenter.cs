/*
 * Keeps one track from go_musics playing, picked by name: the current season, "Training" in
 * training scenes, or "Training" again during Gate races. SeasonCheck polls every 0.25 s.
 * PlayMusic tells the old track to Disable, waits for it to fade and then activates the new one. A
 * self-rescheduling Fade call every 45–120 s makes the track alternate between full and quieter
 * volume. s_seasonOld records what was last started, so the polling does not restart the same
 * track.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class musicCenter : MonoBehaviour
{
    private GameObject go_music;
    private string s_seasonOld;
    private bool b_firstMusic;
    private bool b_race;
    private bool b_intro;

    public GameObject[] go_musics;

    public musicCenter()
    {
        this.b_firstMusic = true;   
    }
   
    public void Start()
    {
        DontDestroyOnLoad(this);

        // DoubleCheck runs each second to resolve overlaps, keeping only the Training track when
        // it is one of several active tracks.
        InvokeRepeating("SeasonCheck", 0.25f, 0.25f);
        InvokeRepeating("DoubleCheck", 1.0f, 1.0f);
    }


    public void SeasonCheck()
    {
        if(!Application.loadedLevelName.Contains("Training") && !this.b_race && !this.b_intro && this.s_seasonOld != profile.s_season)
            StartCoroutine_Auto(PlayMusic(profile.s_season, profile.s_season));
    }


    public void OnLevelWasLoaded()
    {
        if(Application.loadedLevelName.Contains("Training"))
            StartCoroutine_Auto(PlayMusic("Training", "training"));

        if(b_intro)
            b_intro = false;
    }


    public void RaceMusic(bool ab_enable)
    {
        if(Application.loadedLevelName.Contains("Gate"))
            if(ab_enable)
            {
                this.b_race = true;
                StartCoroutine_Auto(PlayMusic("Training", "race"));
            }
            else
                this.b_race = false;
    }


    public void IntroMusic()
    {
        this.b_intro = true;
        this.s_seasonOld = "intro";

        go_music.SetActive(false);
        // Switches at once, with no fade, to index 5. This needs go_music to be set already and
        // go_musics to hold at least six entries.
        go_music = go_musics[5];
        go_music.SetActive(true);
    }


    public IEnumerator PlayMusic(string as_name, string as_season)
    {
        int i_value = 0;
       
        // The training or race track is not replaced while a race runs or a training scene is
        // loaded.
        if(go_music != null && go_music.name == "Training")
            if(this.b_race || Application.loadedLevelName.Contains("Training"))
                yield break;

        // Set before the wait so that SeasonCheck does not start a second change during the 5.2 s.
        this.s_seasonOld = as_season;

        CancelInvoke("Fade");
        
        if(go_music != null)
            go_music.SendMessage("Disable");

        if(this.b_firstMusic)
            this.b_firstMusic = false;
        else
            yield return new WaitForSeconds(5.2f);
            
        for(int i = 0; i < go_musics.Length; i++)
        {
            // If no name matches, go_music stays the old track, which is deactivating.
            if(go_musics[i].name == as_name)
            {
                go_musics[i].SetActive(true);
                go_music = go_musics[i];
                break;
            }
        }
        
        // Random.Range on ints excludes the upper bound, so the delay is 45 to 120 s.
        i_value = Random.Range(45, 121);
        Invoke("Fade", (float)i_value);
    }


    public void Fade()
    {
        if(go_music.name != "Training" && !this.b_race && !Application.loadedLevelName.Contains("Training"))
            go_music.SendMessage("Fade");

        // Reschedules itself even when the track is not faded.
        int i_value = Random.Range(45, 121);
        CancelInvoke("Fade");
        Invoke("Fade", (float)i_value);
    }


    public void DoubleCheck()
    {
        int i;
        int i_count = 0;
        bool b_training = false;

        for(i = 0; i < go_musics.Length; i++)
        {
            if(go_musics[i].activeInHierarchy)
            {
                i_count ++;
                if(go_musics[i].name == "Training")
                    b_training = true;
            }
        }

        if(i_count > 1)
            if(b_training)
            {
                for(i = 0; i < go_musics.Length; i++)
                {
                    if(go_musics[i].name != "Training" && go_musics[i].activeInHierarchy)
                        go_musics[i].SetActive(false);
                    else if(go_musics[i].activeInHierarchy)
                            go_music = go_musics[i];
                }

                if(this.s_seasonOld != "training")
                    this.s_seasonOld = "training";
            }
    }
}
