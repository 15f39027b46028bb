/*
 * Saves the profile automatically after i_secondsToSave counted seconds and whenever the
 * application is paused; the object survives scene loads. Seconds are counted only while autosave
 * is on in both flags and the shop is closed.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;
using System.Security;

[Serializable]
public class autoSave : MonoBehaviour
{
    public int i_secondsToSave = 600;

    private int i_currSeconds;

    private GameObject prof;

    private profile properties;

    public virtual void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
        prof = GameObject.Find("profile");
        properties = (profile) prof.GetComponent(typeof(profile));
        i_currSeconds = 0;
        InvokeRepeating("TimeCounter", 1f, 1f);
    }

    public virtual void TimeCounter()
    {
        if (profile.b_autoSave && @global.b_autoSaveEnabled && !@global.b_shopOpen)
        {
            i_currSeconds += 1;
            // The test is strict, so with 600 the save happens on the 601st counted second.
            if (i_currSeconds > i_secondsToSave)
            {
                i_currSeconds = 0;
                properties.DoAutoSave();
            }
        }
    }

    public virtual void OnApplicationPause(bool ab_value)
    {
        if (!ab_value)
        {
            return;
        }
        if (profile.b_autoSave && @global.b_autoSaveEnabled && !@global.b_shopOpen)
        {
            i_currSeconds = 0;
            properties.DoAutoSave();
        }
    }
}
