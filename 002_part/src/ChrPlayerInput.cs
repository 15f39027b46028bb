/*
 * Turns keyboard or touch input into moveInput on the player's ChrController each frame. Awake
 * removes this component when no controller exists, and the controller is enabled only from
 * OnEnable. After the race timer ends, input steers toward the next waypoint; outside the Race
 * state it is zeroed. The turn value eases toward a target with Lerp and is damped as running
 * speed rises.
 */
using UnityEngine;

public class ChrPlayerInput : MonoBehaviour {

	private PlayerSetup o_playerSetup;

	private bool autoAccelerate;

	private float f_turnDampening;
	public float f_maxTurnDampening = 0.5f;

	public float f_mobileTurnReduce = 0.3f;
	private float f_mobileTurn;

	public AnimationCurve turnCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 1.0f, 1.0f ) );

	private Transform tr_this;

	private Vector3 v_target;
	private float f_target;
	private bool b_autoRotate;
	public Transform tr_myDirection;

	private float f_diff;

	private float f_turnAmount;
	private float f_currentTurnValue;
	private float f_turnTimer;
	public float f_maxTurnTime;
	private bool b_turnLeft;
	private bool b_turnRight;

	private HorseAnim o_myHorseAnim;

	public HorseAnim MyHorseAnim {
		set{ o_myHorseAnim = value; }
	}

	void Awake () {
		o_playerSetup = GetComponent<PlayerSetup>();
		if( o_playerSetup.chrControl == null ) {
			Destroy( this );
			return;
		}
		// The controller stays disabled until this component is enabled.
		o_playerSetup.chrControl.enabled = false;
		// A stored value of 1 makes desktop forward input always 1 instead of the Vertical axis.
		autoAccelerate = PlayerPrefs.GetInt( "AutoAccelerate" ) == 1;
		
		tr_this = transform;
	}

	void OnEnable() {
		o_playerSetup.chrControl.enabled = true;
		f_turnTimer = 0f;
		b_turnLeft = false;
		b_turnRight = false;
	}

	void Update () {

		// player arrived: steer towards the next waypoint
		if( o_playerSetup.playerTimer.State == TimerState.Ended ) {
			// Dot of two unit vectors, from −1 to 1. The clamps keep its sign but hold its size
			// between 0.05 and 0.33, so some turn is always applied. Example: 0.8 becomes 0.33.
			f_diff = Vector3.Dot( Vector3.Normalize( tr_myDirection.position - transform.position ), Vector3.Normalize( o_playerSetup.playerTimer.NextWaypoint.position - transform.position ) );
			if( f_diff >= 0f ) {
				f_turnAmount = Mathf.Clamp( f_diff, 0.05f, 0.33f );
			} else {
				f_turnAmount = Mathf.Clamp( f_diff, -0.33f, -0.05f );
			}
			o_playerSetup.chrControl.moveInput = new Vector3( f_turnAmount, 0, 1 );
			return;
		}

		if( GameNetworkMgr.instance.CurrentGameState != GameState.Race ) {
			o_playerSetup.chrControl.moveInput = Vector3.zero;
			return;
		}

		// Example: at full running speed with f_maxTurnDampening 0.5, steering is halved.
		f_turnDampening = 1f - o_playerSetup.chrControl.SpeedPercentRunning * f_maxTurnDampening;
		
		// Direkte lenkung setzen
		if( Application.isMobilePlatform ) {
			if( Input.touchCount > 0 ) {
				if( Input.touches[0].position.x < Screen.width / 2 ) {
					// Switching sides drops any opposite turn to 0 so it need not unwind first.
					if( f_mobileTurn > 0f ) {
						f_mobileTurn = 0f;
					}
					// t = deltaTime × f_mobileTurnReduce moves only a small fraction per frame, so
					// the value eases toward −1 without reaching it.
					f_mobileTurn = Mathf.Lerp( f_mobileTurn, -1f, Time.deltaTime * f_mobileTurnReduce );
				} else {
					if( f_mobileTurn < 0f ) {
						f_mobileTurn = 0f;
					}
					f_mobileTurn = Mathf.Lerp( f_mobileTurn, 1f, Time.deltaTime * f_mobileTurnReduce );
				}

				// A second finger uses the powerup while the first touch still steers.
				if( Input.touchCount == 2 && o_playerSetup.powerupCollector.HasCollectedPowerup ) {
					o_playerSetup.powerupCollector.UsePowerup();
				}

			} else {
				// Without input the turn eases back to 0 at rate 3, faster than it builds.
				f_mobileTurn = Mathf.Lerp( f_mobileTurn, 0f, Time.deltaTime * 3f );
			}
			o_playerSetup.chrControl.moveInput = new Vector3( f_mobileTurn * f_turnDampening, 0, 1 );
		} else { 
			if( Input.GetKey(KeyCode.A) || Input.GetKey (KeyCode.LeftArrow) ) {
				if( f_mobileTurn > 0f ) {
					f_mobileTurn = 0f;
				}
				// Desktop steering targets ±2 instead of ±1 on touch.
				f_mobileTurn = Mathf.Lerp( f_mobileTurn, -2f, Time.deltaTime * f_mobileTurnReduce );
			} else if( Input.GetKey(KeyCode.D) || Input.GetKey (KeyCode.RightArrow) ) {
				if( f_mobileTurn < 0f ) {
					f_mobileTurn = 0f;
				}
				f_mobileTurn = Mathf.Lerp( f_mobileTurn, 2f, Time.deltaTime * f_mobileTurnReduce );
			} else {
				f_mobileTurn = Mathf.Lerp( f_mobileTurn, 0f, Time.deltaTime * 3f );
			}
			o_playerSetup.chrControl.moveInput = new Vector3( f_mobileTurn * f_turnDampening,0,autoAccelerate ? 1 : Input.GetAxis("Vertical") );
		}

		if( Input.GetKeyDown( KeyCode.LeftControl ) || Input.GetKeyDown( KeyCode.RightControl ) ) {
			o_playerSetup.powerupCollector.UsePowerup();
		}
	}
}
