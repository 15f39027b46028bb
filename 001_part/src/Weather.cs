/*
 * Spawns this weather variation's particle effects as children when the current building is
 * "Farm", restarts their emission whenever the object is re-enabled, and responds to a broadcast
 * "Destroy" by disabling or destroying itself seven seconds later.
 */
using UnityEngine;
using UnityScript.Lang;

// Single weather variation.
[System.Serializable]
public class weather : MonoBehaviour
{
    // FX storage.
    private Array go_particles = new Array();

    // Weather definitions (stored in Resources folder)
    public GameObject[] go_particleFX;

    public void Start()
    {
        GameObject go_contents;

        if(profile.currentBuilding == "Farm" && go_particles.Count == 0)
        {
            foreach(GameObject go_fx in go_particleFX)
            {
                go_contents = (GameObject)Instantiate(go_fx);
                go_contents.transform.parent = this.transform;

                go_particles.Add(go_contents);
            }
        }      
    }

    // When we activate.
    public void OnEnable()
    {
        if(go_particles.Count != 0)
            this.gameObject.BroadcastMessage("RestartEmit", SendMessageOptions.DontRequireReceiver);
    }

    // Destroy this weather object
    public void Destroy()
    {
        // The same "Destroy" broadcast reaches weatherFX, which stops emission at once; under an
        // object named "Weather" this object is destroyed, otherwise only deactivated so it can be
        // reactivated.
        if(transform.parent.gameObject.name != "Weather")
        {
            Invoke("Disable", 7f);
        }
        else
        {
            Destroy(this.gameObject, 7f);
        }
    }

    // Disable weather object.
    public void Disable()
    {
        this.gameObject.SetActive(false);
    }

}
