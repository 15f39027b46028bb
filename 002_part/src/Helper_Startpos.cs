/*
 * Draws a 0.5-unit sphere gizmo marking this object's position in the editor.
 */
using UnityEngine;

public class Helper_Startpos : MonoBehaviour {

	void OnDrawGizmos() {
		Gizmos.DrawSphere( transform.position, 0.5f );
	}

}
