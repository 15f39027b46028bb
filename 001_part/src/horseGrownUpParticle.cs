/*
 * StartPlaying schedules the ParticleEmitter to switch on after f_startDelay seconds and off
 * f_playingTime seconds later. For example, with delay 1 and time 2, it emits from second 1 to
 * second 3.
 */
using System;

[Serializable]
public class horseGrownUpParticle : UnityEngine.MonoBehaviour
{
    public float f_startDelay;
    public float f_playingTime;

    public horseGrownUpParticle()
    {
    }

    public virtual void StartPlaying()
    {
        this.Invoke("StartEmit", this.f_startDelay);
        this.Invoke("StopEmit", this.f_startDelay + this.f_playingTime);
    }

    public virtual void StartEmit()
    {
        ((UnityEngine.Component) this).particleEmitter.emit = true;
    }

    public virtual void StopEmit()
    {
        ((UnityEngine.Component) this).particleEmitter.emit = false;
    }

    public virtual void Main()
    {
    }
}
