/*
 * Component with no behaviour beyond an empty Main.
 */
using System;
using UnityEngine;
[Serializable]
public class random
	: MonoBehaviour {
	public virtual void Main () {
	}
	
}
