/*
 * Draws a light icon gizmo at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class buildingLocator : MonoBehaviour
{

	public buildingLocator ()
	{
	}

	public virtual void OnDrawGizmos ()
	{
		
		Gizmos.DrawIcon (transform.position, "Light Gizmo.tiff");
	}

	public virtual void Main ()
	{
	}

}
