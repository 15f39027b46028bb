/*
 * Plays the hoof sound and a sand particle burst where a hoof enters a trigger tagged as a normal
 * or slowing surface, except while the game state is Starting. Each surface type has its own
 * particle object, made from its prefab on first use and then moved and reused on later steps.
 * OnDisable destroys both and clears the references, so the next step makes them again.
 */
using UnityEngine;

public class HoofCollider : MonoBehaviour 
{
	public AudioClip ac_hoof;
	public GameObject go_horseParticlePrefab;
	public GameObject go_horseParticleSlowingPrefab;
	private GameObject go_horseParticle;
	private GameObject go_horseParticleSlowing;
	private Transform tr_horseParticle;
	private Transform tr_horseParticleSlowing;
	private Transform tr_this;
	
	private void Start()
	{
		audio.clip = ac_hoof;
		tr_this = transform;
	}

	private void OnTriggerEnter(Collider other)
	{
		if(GameNetworkMgr.instance.CurrentGameState == GameState.Starting)
		{
			return;
		}
	
		if(other.tag == "NormalSurface")
		{
			audio.Play();
			if(go_horseParticle == null)
			{
				go_horseParticle = (GameObject)Instantiate(go_horseParticlePrefab);
				tr_horseParticle = go_horseParticle.transform;
			}
			tr_horseParticle.position = tr_this.position;
			
			go_horseParticle.SendMessage("Emit", "Sand");
		}
		else if(other.tag == "SlowingSurface")
		{
			audio.Play();
			if(go_horseParticleSlowing == null)
			{
				go_horseParticleSlowing = (GameObject)Instantiate(go_horseParticleSlowingPrefab);
				tr_horseParticleSlowing = go_horseParticleSlowing.transform;
			}
			
			tr_horseParticleSlowing.position = tr_this.position;
			
			go_horseParticleSlowing.SendMessage("Emit", "Sand");
		}
	}
	
	private void OnDisable()
	{
		if(go_horseParticle != null)
		{
			Destroy(go_horseParticle);
			go_horseParticle = null;
		}
		if(go_horseParticleSlowing != null)
		{
			Destroy(go_horseParticleSlowing);
			go_horseParticleSlowing = null;
		}
	}
}
