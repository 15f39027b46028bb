/*
 * Keeps this object across scene loads and shows its GUITexture on Start.
 */
using UnityEngine;
using System;

[Serializable]
public class playicon : MonoBehaviour {

	public virtual void Start(){
		DontDestroyOnLoad(this);
		guiTexture.enabled	=	true;
	}
}
