/*
 * Picks the horse's animation from the movement it measures between frames. During the Starting
 * game state it plays random start clips, calling SetState again when each one ends. A Jump state
 * raises the body collider for the clip's length, reports the jump over the network for a local
 * player or AI, then returns to Run. Update does nothing while the jump lasts.
 */
using UnityEngine;
using System.Collections;

public class HorseAnim : MonoBehaviour {

	private HorseAnimState en_state;
	private PlayerNetwork myPlayerNetwork;
	private AINetwork myAINetwork;

	public HorseAnimState State {
		get { return en_state; }
	}
	public PlayerNetwork MyPlayerNetwork {
		set { myPlayerNetwork = value; }
	}
	public AINetwork MyAINetwork {
		set { myAINetwork = value; }
	}

	public string s_idleAnim;
	public string s_walkAnim;
	public string s_runAnim;
	public string s_jumpAnim;
	public string[] s_startAnims;

	public float f_walkSpeed = 2f;
	public float f_runSpeed = 5f;

	private float f_speed;
	private Transform tr;
	private Animation anim;

	private Vector3 lastPos;
	private Vector3 lastRot;

	private Transform tr_bodyCollider;
	private Vector3 v_bodyLow = new Vector3(0f,1.35f,0f);
	private Vector3 v_bodyHigh = new Vector3(0f,2.6f,0f);
	private float f_jumpTimer;

	private PlayerSetup o_playerSetup;
	public PlayerSetup MyPlayerSetup {
		set{ o_playerSetup = value; }
	}

	// Use this for initialization
	void Start () {
		tr = transform;
		anim = animation;
		lastPos = tr.position;
		lastRot = tr.rotation.eulerAngles;

		//Get BodyCollider
		foreach( Transform tr_child in transform.parent ) {
			if( tr_child.name == "Collider_Body" ) {
				tr_bodyCollider = tr_child;
				break;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		switch( GameNetworkMgr.instance.CurrentGameState ) {
		case GameState.Starting:
			if( en_state != HorseAnimState.Starting ) { SetState( HorseAnimState.Starting ); }
			return;
		}

		// lastPos and lastRot are not refreshed during a jump.
		if( en_state == HorseAnimState.Jump ) { return; }

		Vector3 velo = (tr.position - lastPos) / Time.deltaTime;
		// Forward speed is the position change per second, taken along local z.
		f_speed = tr.InverseTransformDirection(velo).z;

		// Slo-mo forces the run animation whatever the measured speed.
		if( f_speed > f_runSpeed || o_playerSetup.chrControl.IsSloMo ) {
			SetState( HorseAnimState.Run );
		} else if( f_speed > f_walkSpeed || Mathf.Abs(tr.rotation.eulerAngles.y - lastRot.y) > 1 ) {
			SetState( HorseAnimState.Walk );
		} else {
			SetState( HorseAnimState.Idle );
		}
		
		lastPos = tr.position;
		lastRot = tr.rotation.eulerAngles;
	}

	public void SetState( HorseAnimState newState ) {
		// Any new state ends the pending start-clip loop.
		if( IsInvoking( "ReCallStartingState" ) ) { CancelInvoke( "ReCallStartingState" ); }
		switch( newState ) {
		case HorseAnimState.Idle:
			anim.CrossFade( s_idleAnim );
			break;
		case HorseAnimState.Walk:
			anim.CrossFade( s_walkAnim );
			break;
		case HorseAnimState.Run:
			anim.CrossFade( s_runAnim );
			break;
		case HorseAnimState.Jump:
			anim.CrossFade( s_jumpAnim, 0.5f );
			StartCoroutine(Jump());
			if( myPlayerNetwork != null && myPlayerNetwork.IsLocalPlayer ) {
				myPlayerNetwork.EventHorseJump();
			} else if( myAINetwork != null && myAINetwork.IsLocalAI ) {
				myAINetwork.EventHorseJump();
			}
			break;
		case HorseAnimState.Starting:
			string s_randomStartAnim = s_startAnims[Random.Range(0,s_startAnims.Length)];
			anim.CrossFade( s_randomStartAnim, 0.1f );
			// Fires when the clip ends, so a new random start clip is picked.
			Invoke( "ReCallStartingState",anim[s_randomStartAnim].length );
			break;
		}
		en_state = newState;
	}

	void ReCallStartingState() {
		SetState( HorseAnimState.Starting );
	}

	IEnumerator Jump(){
		tr_bodyCollider.localPosition = v_bodyHigh;
		yield return new WaitForSeconds(anim[s_jumpAnim].length);
		tr_bodyCollider.localPosition = Vector3.Lerp( v_bodyLow, v_bodyHigh, f_jumpTimer );
		SetState( HorseAnimState.Run );
	}
	
	void LowerCollider() {
		// f_jumpTimer is a fraction between low and high positions, moved 0.06 toward low per
		// call. At 0 or below the collider snaps to v_bodyLow and the repeat is cancelled.
		f_jumpTimer -= 0.06f;
		tr_bodyCollider.localPosition = Vector3.Lerp( v_bodyLow, v_bodyHigh, f_jumpTimer );
		if( f_jumpTimer <= 0f ) {
			tr_bodyCollider.localPosition = v_bodyLow;
			CancelInvoke( "LowerCollider" );
		}
	}
}
