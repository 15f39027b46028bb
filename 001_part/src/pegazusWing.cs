/*
 * Plays the animation clip with the given name on this object's Animation component.
 */
using UnityEngine;
using System;

[Serializable]
public class pegazusWing : MonoBehaviour {
	
	public virtual void SetPegazusWingAnimation(string as_animationName){
		animation.Play(as_animationName);
	}
}
