using UnityEngine;

public class AlignToTerrain : MonoBehaviour {

	private Transform tr;
	private Transform trParent;			//parent to calculate new raycast position
	private Vector3 v_originalPosition;	//position relative to parent node
	public float f_length = 1.0f;		//vertical offset above transform

	//controller to control the slowing surface
	private ChrController o_myController;
	private bool b_localPlayer;

	//layer to consider
	private LayerMask layerMask;

	void Start () {
		tr = transform;
		trParent = tr.parent;
		v_originalPosition = tr.localPosition;
		// Mask 1 is bit 0 only, so the ray hits only objects on the Default layer.
		layerMask = 1;

		//only allow a raycast every 0.2 secs (5fps)
		InvokeRepeating("Update_", 0.2f, 0.2f);
	}

	void Update_() {
		RaycastHit hit;
		// The ray starts f_length above the resting point and reaches f_length below it; with 1.0
		// it searches from 1 above to 1 below.
		Vector3 pos = trParent.TransformPoint(v_originalPosition) + Vector3.up * f_length;
		if(Physics.Raycast(pos, -Vector3.up, out hit, f_length * 2, layerMask)){
			tr.position = hit.point;

			//sets if its slowing surface
			if (name == "FrontPoint" && b_localPlayer == true) {
				// Enter and Leave fire only when the state changes, not on every 0.2 s check.
				if (hit.transform.tag == "SlowingSurface" &&
			    	o_myController.SlowingSurface == false) {
					o_myController.EnterSlowingSurface();
				} else if (hit.transform.tag != "SlowingSurface" &&
				           o_myController.SlowingSurface == true) {
					o_myController.LeaveSlowingSurface();
				}
			}
		}
	}
	public ChrController MyController {
		set {
			// This setter is the only place that sets b_localPlayer.
			o_myController = value;
			b_localPlayer = true;
		}
	}
}
