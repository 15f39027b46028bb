/*
 * Shows a power-up effect on a horse, at most one at a time. AddNewParticle destroys any current
 * effect and cancels its pending removal, then spawns the prefab for the type as a child and
 * schedules its removal after the given time. If this copy drives the player or AI, the event is
 * forwarded to the network so other clients show it too.
 */
using UnityEngine;

public class PowerupParticle : MonoBehaviour 
{
	private PlayerSetup o_playerSetup;

	private Transform tr_this;

	public GameObject[] go_particlePrefabs;
	
	private GameObject go_currParticle;

	

	
	private void Start()
	{
		o_playerSetup = GetComponent<PlayerSetup>();
		tr_this = transform;
	}
	
	public void AddNewParticle(int ai_type, float af_time)
	{
		if(IsInvoking("RemoveParticle"))
		{
			CancelInvoke("RemoveParticle");
		}
	
		if(go_currParticle != null)
		{
			Destroy(go_currParticle);
			go_currParticle = null;
		}
		
		// Power-up types are offset by two: type 2 uses the first prefab, so types below 2 would
		// index out of range.
		go_currParticle = (GameObject)Instantiate(go_particlePrefabs[ai_type-2]);
		go_currParticle.transform.parent = tr_this;
		go_currParticle.transform.localPosition = Vector3.zero;
		go_currParticle.transform.localEulerAngles = Vector3.zero;
		
		// Instantiate appends "(Clone)", and stripping it keeps the prefab's own name.
		go_currParticle.name = go_currParticle.name.Replace("(Clone)", string.Empty);
		
		Invoke("RemoveParticle", af_time);
		
		
		if(!o_playerSetup.isAIplayer)
		{
			if(o_playerSetup.playerNetwork.IsLocalPlayer)
			{
				o_playerSetup.playerNetwork.EventCreatePUParticle(ai_type, af_time);
			}
			else
			{
				if(ai_type == (int)PowerupType.Horseshoe)
				{
					// Remote players' horseshoe effect loses its speed-up child, and AI horseshoe
					// effects lose it on every client.
					Destroy(go_currParticle.transform.Find("mover_smallSine/speedupFX").gameObject);
				}
			}
		}
		else
		{
			if(o_playerSetup.aiNetwork.IsLocalAI)
			{
				o_playerSetup.aiNetwork.EventCreatePUParticle(ai_type, af_time);
			}
			
			if(ai_type == (int)PowerupType.Horseshoe)
			{
				Destroy(go_currParticle.transform.Find("mover_smallSine/speedupFX").gameObject);
			}
		}
	}
	
	private void RemoveParticle()
	{
		if(go_currParticle != null)
		{
			Destroy(go_currParticle);
			go_currParticle = null;
		}
	}
	
	private void OnDisable()
	{
		if(IsInvoking("RemoveParticle"))
		{
			CancelInvoke("RemoveParticle");
		}
	}
}
