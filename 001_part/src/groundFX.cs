/*
 * A trigger zone that gives each collider entering it this zone's audio clip. It also sends the
 * current season and this zone's particle prefab by message; objects without receivers are
 * ignored.
 */
using UnityEngine;

[System.Serializable]
public class groundFX : MonoBehaviour {
	string s_season;				
	public GameObject go_particle;
	public AudioClip ac_audio;
	
	public virtual void Start () {	
		s_season=profile.s_season;
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		s_season=profile.s_season;
		if (other.gameObject.audio!=null&&other.gameObject.audio.clip!=ac_audio)	other.gameObject.audio.clip=ac_audio;
		other.gameObject.SendMessage("SetParticleSeason",s_season,SendMessageOptions.DontRequireReceiver);
		other.gameObject.SendMessage("SetParticle",go_particle,SendMessageOptions.DontRequireReceiver);					
	}
	
	public virtual void Clear () {
		go_particle=null;
	}

    public virtual void Main() { }
}
