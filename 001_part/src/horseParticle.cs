/*
 * Plays a one-second burst from one of three child particle emitters, chosen by a season or
 * location string. The emitters are found lazily by child-name prefix on the first Emit. A new
 * Emit during a running burst cuts that burst short and starts a fresh one-second timer.
 */
using System;

[Serializable]
public class horseParticle : UnityEngine.MonoBehaviour
{
    private UnityEngine.ParticleEmitter pe_currEmitter;
    private UnityEngine.ParticleEmitter pe_snowEmitter;
    private UnityEngine.ParticleEmitter pe_insideEmitter;
    private UnityEngine.ParticleEmitter pe_sandEmitter;

    public horseParticle()
    {
    }

    public virtual void Emit(System.String as_season)
    {
        // Init runs on the first call. If no child name starts with "HorseSnow", the snow emitter
        // stays null and Init runs again on every call.
        if (this.pe_snowEmitter == (UnityEngine.Object) null)
            this.Init();
        // Cancels the pending stop and switches off the old emitter, so only one emitter runs and
        // the new burst gets its full second.
        if (this.IsInvoking("StopEmit"))
        {
            this.CancelInvoke("StopEmit");
            this.pe_currEmitter.emit = false;
        }
        // "Winter" selects snow and "Inside" the indoor emitter. Any other value, null included,
        // selects sand.
        if (as_season == "Winter")
            this.pe_currEmitter = this.pe_snowEmitter;
        else if (as_season == "Inside")
            this.pe_currEmitter = this.pe_insideEmitter;
        else
            this.pe_currEmitter = this.pe_sandEmitter;
        this.pe_currEmitter.emit = true;
        // StopEmit turns off whichever emitter is current when it fires, one second from now.
        this.Invoke("StopEmit", 1f);
    }

    public virtual void Init()
    {
        // Only direct children are checked. If several names share a prefix, the last one found
        // wins.
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(((UnityEngine.Component) this).transform);
        while (enumerator.MoveNext())
        {
            object obj = enumerator.Current;
            if (!(obj is UnityEngine.Transform))
                obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Transform));
            UnityEngine.Transform t = (UnityEngine.Transform) obj;
            if (((UnityEngine.Object) t).name.StartsWith("HorseSnow"))
            {
                this.pe_snowEmitter = ((UnityEngine.Component) t).particleEmitter;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, t);
            }
            else if (((UnityEngine.Object) t).name.StartsWith("HorseInside"))
            {
                this.pe_insideEmitter = ((UnityEngine.Component) t).particleEmitter;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, t);
            }
            else if (((UnityEngine.Object) t).name.StartsWith("HorseSand"))
            {
                this.pe_sandEmitter = ((UnityEngine.Component) t).particleEmitter;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, t);
            }
        }
    }

    public virtual void StopEmit()
    {
        this.pe_currEmitter.emit = false;
    }

    public virtual void Main()
    {
    }
}
