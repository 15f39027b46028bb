/*
 * Stops this object's particle emitter three seconds after Start, then destroys the object two
 * seconds later.
 */
using UnityEngine;
using System;

[Serializable]
public class particle : MonoBehaviour {

	public virtual void Start(){
		Invoke("StopEmitter", 3);
	}

	public virtual void StopEmitter(){
		particleEmitter.emit	=	false;
		Invoke("DestroyParticle", 2);
	}

	public virtual void DestroyParticle(){
		Destroy(gameObject);
	}
}
