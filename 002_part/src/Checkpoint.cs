/*
 * Holds one trigger box of the race track, the link to the checkpoint after it and the track
 * distances a competitor uses to measure progress, and draws these in the editor: finish lines
 * blue, others cyan, a line to the next checkpoint and a sphere per AI waypoint.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Checkpoint : MonoBehaviour {
	public bool isFinishLine;
	public Checkpoint next;	
	
	public Transform[] tr_aiWaypoints; // Waypoints where AI players can drive to.
	
	internal Transform tr;
	internal Collider _collider;
	
	internal float position;   // Absolute position in Race of this checkpoint
	internal float length;     // Length of track until next checkpoint
	internal Vector3 direction;
	
	private void Awake() {
		tr = transform;
		_collider = collider;
	}
	
	public Transform GetRandomWaypoint
	{
		// Random.Range with int bounds excludes the upper one, so this picks an index from 0 to 6
		// and needs at least seven waypoints assigned.
		get{ return tr_aiWaypoints[Random.Range(0, 7)]; }
	}
	

	
	private void OnDrawGizmos() {
		Gizmos.matrix = transform.localToWorldMatrix;
		
		Gizmos.color = (isFinishLine ? Color.blue : Color.cyan) * 0.65f;	
		BoxCollider col = collider as BoxCollider;
		Gizmos.DrawCube(col.center, col.size);
		
		Gizmos.matrix = Matrix4x4.identity;
		Gizmos.color = Color.cyan * 0.65f;
		
		if(next) Gizmos.DrawLine(transform.position, next.transform.position);
		
		if(tr_aiWaypoints != null)
		{
			foreach(Transform vec in tr_aiWaypoints)
			{
				Gizmos.DrawSphere(vec.position, 0.5f);
			}
		}
	}
}
