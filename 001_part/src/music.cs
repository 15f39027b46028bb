/*
 * Fades one persistent music track between full volume (profile.f_musicVolume) and 40 percent of
 * it. Each Fade call flips the direction. Update moves the volume by a fifth of the full volume
 * per second and snaps it to the settled level once no fade is running. Disable stops the
 * toggling, fades down without limit and deactivates the object after 5 s. The flags are
 * object-typed and read through ToBool.
 */
using UnityEngine;


[System.Serializable]
public class music : MonoBehaviour
{
    private object b_fadeIn;
    private object b_fadeOut;
    private object b_fade;
    private object b_fadeEnabled;

    public void Awake()
    {
        DontDestroyOnLoad(this);
    }
   
    public void OnEnable()
    {
        b_fadeIn = false;
        b_fadeOut = false;
        b_fade = true;
        b_fadeEnabled = true;

        // b_fade starts true, so enabling always begins with a fade in, and then b_fade becomes
        // false.
        Fade();
    }


    public void Update()
    {
        if(Boo.Lang.Runtime.RuntimeServices.ToBool(b_fadeEnabled))
        {
            if(Boo.Lang.Runtime.RuntimeServices.ToBool(b_fadeIn))
                if(!(audio.volume >= profile.f_musicVolume))
                    audio.volume = audio.volume + profile.f_musicVolume / 5 * Time.deltaTime;
                else
                    b_fadeIn = false;

            if(Boo.Lang.Runtime.RuntimeServices.ToBool(b_fadeOut))
                if(!(audio.volume <= profile.f_musicVolume * 0.4f))
                    audio.volume = audio.volume - profile.f_musicVolume / 5 * Time.deltaTime;
                else
                    b_fadeOut = false;
        }
        else
            audio.volume = audio.volume - profile.f_musicVolume / 5 * Time.deltaTime;

        // b_fade holds the direction of the next Fade call. False means the last call was a fade
        // in (settle at full volume), and true means a fade out (settle at 40 percent).
        if(!Boo.Lang.Runtime.RuntimeServices.ToBool(b_fade))
        {
            if(audio.volume != profile.f_musicVolume && !Boo.Lang.Runtime.RuntimeServices.ToBool(b_fadeIn) && !Boo.Lang.Runtime.RuntimeServices.ToBool(b_fadeOut))
                audio.volume = profile.f_musicVolume;
        }
        else
            if(audio.volume != profile.f_musicVolume && !Boo.Lang.Runtime.RuntimeServices.ToBool(b_fadeIn) && !Boo.Lang.Runtime.RuntimeServices.ToBool(b_fadeOut))
                audio.volume = profile.f_musicVolume * 0.4f;
    }


    public void Fade()
    {
        if(Boo.Lang.Runtime.RuntimeServices.ToBool(b_fadeEnabled))
        {
            if(Boo.Lang.Runtime.RuntimeServices.ToBool(b_fade))
                FadeIn();
            else
                FadeOut();

            b_fade = !Boo.Lang.Runtime.RuntimeServices.ToBool(b_fade);
        }
    }


    public void FadeIn()
    {
        b_fadeIn = true;
        b_fadeOut = false;
    }


    public void FadeOut()
    {
        b_fadeIn = false;
        b_fadeOut = true;
    }


    public void Disable()
    {
        b_fadeEnabled = false;
        FadeOut();
        Invoke("DeactivateSelf", 5.0f);
    }


    public void DeactivateSelf()
    {
        gameObject.SetActive(false);
    }
}
