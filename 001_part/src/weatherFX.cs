using UnityEngine;

// FX within weather object.
[System.Serializable]
public class weatherFX : MonoBehaviour
{
    // Destroy FX.
    public void Destroy()
    {
        // Stops new particles only; ones already emitted live out their lifetime.
        this.gameObject.particleEmitter.emit = false;
    }

    // Restart emitting.
    public void RestartEmit()
    {
        if(!this.gameObject.particleEmitter.emit)
            this.gameObject.particleEmitter.emit = true;
    }
}
