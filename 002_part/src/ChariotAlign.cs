/*
 * Keeps this object on tr_position, eases its yaw toward tr_rotation, then tilts its pitch down
 * from 30 degrees until a downward ray behind it hits something within f_chariotHeight.
 */
using UnityEngine;

public class ChariotAlign : MonoBehaviour {
    public Transform tr_position;
    public Transform tr_rotation;

    private Transform tr;
	public float f_rotationDamping = 1.0f;
	public float f_chariotLength = 2.5f;
	public float f_chariotHeight = 0.5f;

	void Start () {
	    tr = transform;
	}

	void LateUpdate () {
		tr.position = tr_position.position;
		// Damping 1 at 0.02 s per frame closes 2% of the yaw gap, and pitch and roll reset to
		// zero.
		tr.rotation = Quaternion.Euler(0, Mathf.LerpAngle(tr.rotation.eulerAngles.y, tr_rotation.rotation.eulerAngles.y, f_rotationDamping*Time.deltaTime), 0);

		//secondary direction vector
		int i = 0;
		bool hit = false;
		Vector3 pos;
		Vector3 euler = tr.localRotation.eulerAngles;
		euler.x = 30;
		tr.localRotation = Quaternion.Euler(euler);
		//iterate as long as nothing hit or rotation limit (30 degrees over esel) is reached
		for (;i < 100; i++) {
			pos = tr.TransformPoint(0, 0, -f_chariotLength);
			hit = Physics.Raycast(pos, Vector3.up*-1, f_chariotHeight);
			euler = tr.localRotation.eulerAngles;
			// Ends on a hit or at -30 degrees, after at most 60 one-degree steps.
			if (hit == false && Mathf.DeltaAngle(0, euler.x) > -30) {
				euler.x--;
				tr.localRotation = Quaternion.Euler(euler);
			} else {
				break;
			}
		}
	}
}
