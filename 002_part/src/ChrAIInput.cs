using UnityEngine;

/// <summary>
/// Class for AI to influence the char controller.
/// </summary>
public class ChrAIInput : MonoBehaviour {

	PlayerSetup o_playerSetup;
	Transform tr_this;
	public Transform tr_myDirection; //wheel rotation or transform position if wheels not set

	private float f_diff;		//difference between next node and direction vector (dot)
	private float f_turnAmount;	//to modify the turning based on the difference
	private Vector3 v_input;	//vector to set on char controller

	private HorseAnim o_myHorseAnim;
	public HorseAnim MyHorseAnim { set { o_myHorseAnim = value; } }

	void Awake () {
		o_playerSetup = GetComponent<PlayerSetup>();

		if (o_playerSetup.chrControl == null) {
			// Only this component is removed, not the GameObject.
			Destroy(this);
			return;
		}

		// OnEnable switches the controller back on whenever this component is enabled.
		o_playerSetup.chrControl.enabled = false;
		tr_this = transform;

		// Forward stays 1; only the steering x changes per frame.
		v_input = new Vector3(0, 0, 1);
	}

	void OnEnable() {
		o_playerSetup.chrControl.enabled = true;
	}

	void Update() {
		// Input is zeroed unless the timer is Counting or Ended.
		if (o_playerSetup.playerTimer.State != TimerState.Counting && o_playerSetup.playerTimer.State != TimerState.Ended) {
			o_playerSetup.chrControl.moveInput = Vector3.zero;
			return;
		}
		// Dot of two unit vectors: 1 when aligned, 0 when perpendicular, -1 when opposite.
		f_diff = Vector3.Dot(Vector3.Normalize(tr_myDirection.position - tr_this.position), Vector3.Normalize(o_playerSetup.playerTimer.NextWaypoint.position - tr_this.position));
		if (f_diff >= 0) {
			// Steering has a minimum magnitude of 0.05 and a maximum of 0.33; 0.9 becomes 0.33,
			// 0.01 becomes 0.05.
			f_turnAmount = Mathf.Clamp(f_diff, 0.05f, 0.33f);
		} else {
			f_turnAmount = Mathf.Clamp(f_diff, -0.33f, -0.05f);
		}
		v_input.x = f_turnAmount;
		o_playerSetup.chrControl.moveInput = v_input;
	}
}
