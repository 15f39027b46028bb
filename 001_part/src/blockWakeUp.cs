/*
 * Makes a block fall and sound on contact: Start adds an audio source and a volume component, and
 * each collision turns on gravity, pushes the body along +z and plays one of six random wood
 * sounds.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;
using System.Security;

[Serializable]
public class blockWakeUp : MonoBehaviour
{
    public virtual void Start()
    {
        gameObject.AddComponent(typeof(AudioSource));
        gameObject.AddComponent(typeof(soundVolumeSet));
        audio.playOnAwake = false;
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        rigidbody.useGravity = true;
        rigidbody.AddForce(0, 0, 150);
        int i_sound = UnityEngine.Random.Range(1, 7);
        audio.clip = (AudioClip) Resources.Load("Sound/FXGUI/Wood_" + i_sound);
        audio.Play();
    }
}
