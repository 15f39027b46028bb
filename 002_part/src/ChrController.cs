/*
 * Drives a rigidbody horse forward and turns it from moveInput, a vector that another component
 * writes each frame. A repeating call every 0.2 s rebuilds the speed cap (currentMaxSpeed) and an
 * acceleration modifier from the timed effects that are running. Each effect counts as active only
 * while its empty Stop method is still pending through Invoke, so IsInvoking serves as the
 * effect's on/off flag. FixedUpdate moves currentSpeed toward that cap along the curves and pushes
 * the body toward the target velocity. Human players that are not local only get their gallop
 * animation speed updated.
 */
using UnityEngine;

public class ChrController : MonoBehaviour {

	private PlayerSetup o_playerSetup;

	/// <summary>
	/// Evaluated at SpeedPercent (currentSpeed / maxSpeed) to scale accel while speeding up;
	/// deccelerationCurve plays the same role in the slowing branch.
	/// </summary>
	public AnimationCurve accelerationCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 1.0f, 1.0f ) );
	public AnimationCurve deccelerationCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 1.0f, 1.0f ) );
	
	public float accel = 10.0f;
	public float minSpeed = 15.0f;
	public float normalSpeed = 23.0f;
	public float maxSpeed = 30.0f;

	public float obstacleSlowTime = 4f;
	public float obstacleSlowValue = 5f;
	public float obstacleSpeedupTime = 4f;
	public float obstacleSpeedupValue = 7f;
	public AnimationCurve obstacleAccCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 1.0f, 1.0f ) );

	public float snappyness = 50f;
	public float turningSpeed = 2f;

	public float immuneTime = 5f;
	private float gallopSpeed;
	/// <summary>
	/// Elapsed time of the obstacle speed-up. Each 0.2 s tick adds 0.2, capped at
	/// obstacleSpeedupTime, and SpeedupHorse resets it. The other Dur fields work the same way for
	/// their effects.
	/// </summary>
	private float obstacleSpeedupDur;

	private bool immune;
	private bool onSlowingSurface;
	private bool immuneToSlowingSurface;

	public float slowingSurfaceValue = 5f;
	public float immuneToSlowingSurfaceTime = 5f;

	public float bucketSlowTime = 5f;
	public float bucketSlowValue = 5f;
	public AnimationCurve bucketDeccCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 1.0f, 1.0f ) );
	private float bucketSlowDur;

	public float horseShoe01Time = 4f;
	public float horseShoe01Value = 7f;
	public AnimationCurve horseshoe01AccCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 1.0f, 1.0f ) );
	private float horseShoe01Dur;
	
	public float crystalTime = 6f;
	public float crystalEffectValue = 5f;
	public AnimationCurve crystalDeccCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 1.0f, 1.0f ) );
	private float crystalDur;

	public Vector3 moveInput;

	private Transform tr_this;
	private Rigidbody rb_this;
	
	private float currentSpeed;
	private float currentMaxSpeed;
	private float speedHelper;

	/// <summary>
	/// Rebuilt on every tick as speed-up curve values minus slowdown curve values. A negative value
	/// sends FixedUpdate into the decelerating branch.
	/// </summary>
	private float accelerationMods;
	/// <summary>
	/// Amount taken off the speed cap while the player keeps steering hard; see
	/// UpdateSpeedParameters.
	/// </summary>
	private float turnSpeedDecrease;

	public float f_turnDecTrigger = 0.25f;
	public float f_turnDecMaxValue = 4f;
	public float f_turnDecTime = 3f;
	private float f_turnDecCurrTime;

	//AnimVariables
	public Animation a_horse;
	public float minAnimSpeed = 1f;
	public float maxAnimSpeed = 2f;

	//Tail
	public Rigidbody[] tailBones;
	private Transform tr_tailBone1;
	private Transform tr_tailBone2;
	private Transform tr_tailBone3;
	private Vector3[] modTailPos;

	Vector3 v_move = Vector3.zero;

	public float CurrentSpeed {
		get { return currentSpeed; }
	}
	public float GallopSpeed {
		get { return gallopSpeed * f_sloMo; }
	}
	public bool Immune {
		get { return immune; }
	}
	public bool SlowingSurface {
		get { return onSlowingSurface; } 
		set { onSlowingSurface = value; }
	}
	public float SpeedPercentRunning {
		// Position of the speed between minSpeed and maxSpeed, floored at 0. Example: speed 23
		// with min 15 and max 30 gives 8/15 ≈ 0.53.
		get { return Mathf.Max( ( currentSpeed - minSpeed ) / ( maxSpeed - minSpeed ), 0.0f ); }
	}
	public float SpeedPercent {
		get { return currentSpeed / maxSpeed; }
	}
	public bool IsSloMo {
		// Exact comparison, which matches only the value EnableSloMo assigns.
		get { return f_sloMo == 0.5f; }
	}

	void Start () {
		o_playerSetup = GetComponent<PlayerSetup>();
		tr_this = transform;
		rb_this = rigidbody;
		// Interpolation smooths rendering between physics steps.
		rb_this.interpolation = RigidbodyInterpolation.Interpolate;
		currentMaxSpeed = normalSpeed;

		modTailPos = new Vector3[3];
		// tailBones needs at least three entries.
		tr_tailBone1 = tailBones[0].transform;
		tr_tailBone2 = tailBones[1].transform;
		tr_tailBone3 = tailBones[2].transform;

		//update speedParameters
		InvokeRepeating("UpdateSpeedParameters",0.2f,0.2f);

		//update sloMo
		f_sloMo = 1f;
	}

	void Update() {

		// Caps how far each physics-driven tail bone may sit from its parent: 0.15, 0.95 and 1.5
		// units.
		modTailPos[0] = Vector3.ClampMagnitude(tailBones[0].transform.localPosition,0.15f);
		modTailPos[1] = Vector3.ClampMagnitude(tailBones[1].transform.localPosition,0.95f);
		modTailPos[2] = Vector3.ClampMagnitude(tailBones[2].transform.localPosition,1.5f);
		
		tr_tailBone1.localPosition = modTailPos[0];
		tr_tailBone2.localPosition = modTailPos[1];
		tr_tailBone3.localPosition = modTailPos[2];
	}

	Vector3 movementDirection;
	float f_sloMo;

	// Physik balla
	void FixedUpdate () {

		// Example: SpeedPercentRunning 0.5 with animation speeds 1 and 2 gives 1.5. Slo-mo halves
		// the playback speed.
		gallopSpeed = minAnimSpeed + SpeedPercentRunning * ( maxAnimSpeed - minAnimSpeed );
		a_horse["Gallop1"].speed = gallopSpeed*f_sloMo;

		// == Change speed ==

		if( !o_playerSetup.isAIplayer && !o_playerSetup.playerNetwork.IsLocalPlayer ) {
			return;
		}

		if( moveInput.z != 0.0f ) {
			// Speeds up while under the cap and no slowdown modifier applies. Negative z input
			// subtracts, and the clamp at 0 keeps the speed from going negative.
			if( currentSpeed <= currentMaxSpeed && accelerationMods >= 0.0f ) {
				currentSpeed = Mathf.Clamp( currentSpeed + accel * ( accelerationCurve.Evaluate( SpeedPercent ) + accelerationMods ) * Time.deltaTime * Mathf.Sign( moveInput.z ),0.0f, currentMaxSpeed );
			} else {
				// Used when above the cap or slowed. The lower bound Min(currentSpeed,
				// currentMaxSpeed) lets speed fall toward a lowered cap but not past it, and
				// leaves it unchanged when it is already below. Example: cap 23 at speed 30 brings
				// it down to 23 over several steps.
				currentSpeed = Mathf.Clamp( currentSpeed - accel * ( deccelerationCurve.Evaluate( SpeedPercent ) +  Mathf.Abs( accelerationMods ) ) * Time.deltaTime * Mathf.Sign( moveInput.z ), Mathf.Min( currentSpeed, currentMaxSpeed ), maxSpeed);
			}
		} else {
			// With no forward input the speed decays by 2% each physics step.
			currentSpeed *= 0.98f;
		}

		// Transforms direction fron local space to worldspace
		movementDirection = new Vector3( 0, 0, currentSpeed != 0.0f ? 1.0f : 0.0f );
		movementDirection = tr_this.TransformDirection( movementDirection );
		movementDirection.Normalize();

		Vector3 targetVelocity = movementDirection * currentSpeed * f_sloMo;

		// Calculate the velocity change / forceneeded
		Vector3 velocity = targetVelocity  - rb_this.velocity;

		if( rb_this.useGravity ) {
			// With gravity on, only horizontal velocity is corrected, so the force does not fight
			// falling.
			velocity.y = 0;
		}

		// Acceleration mode ignores mass. snappyness sets how fast the velocity gap closes, and a
		// constant 10 units of extra downward acceleration is always added.
		rb_this.AddForce( velocity * snappyness + Vector3.up * -10f, ForceMode.Acceleration );

		// ==  Change Direction ==
		if( moveInput.x != 0.0f ) {
			float amount = moveInput.x * turningSpeed;
			// Angular velocity is overwritten every step, so steering is immediate and other
			// rotation is cancelled.
			rb_this.angularVelocity = Vector3.up * amount;

		} else {
			rb_this.angularVelocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Computes the cap as normalSpeed plus active speed-ups, minus slowdowns and turn decrease,
	/// clamped to minSpeed..maxSpeed. Example: obstacle speed-up (+7) and bucket (−5) with no
	/// turning gives 23 + 7 − 5 = 25.
	/// </summary>
	private void UpdateSpeedParameters() {
		if( o_playerSetup.playerTimer.State == TimerState.Ended ) {
			// player arrived
			currentMaxSpeed = minSpeed;
			accelerationMods = 0.0f;
		} else {
			speedHelper = normalSpeed;
			accelerationMods = 0;
			if( IsInvoking( "StopSpeedUp" ) ) {
				speedHelper += obstacleSpeedupValue;
				// The += inside Min advances the stored field, and Min then caps it at the
				// effect's full time.
				obstacleSpeedupDur = Mathf.Min( obstacleSpeedupDur += 0.2f, obstacleSpeedupTime );
				accelerationMods += obstacleAccCurve.Evaluate( obstacleSpeedupDur / obstacleSpeedupTime );
			} 
			if( IsInvoking( "StopHorseshoeSpeedup" ) ) {
				speedHelper += horseShoe01Value;
				horseShoe01Dur = Mathf.Min( horseShoe01Dur += 0.2f, horseShoe01Time );
				accelerationMods += horseshoe01AccCurve.Evaluate( horseShoe01Dur / horseShoe01Time );
			} 
			// Immunity cancels only the slowing effects; speed-ups still apply.
			if( IsInvoking( "StopSlowDown" ) && !immune ) {
				speedHelper -= obstacleSlowValue;
			} 
			if ( onSlowingSurface && !immune && !immuneToSlowingSurface ) { 
				speedHelper -= slowingSurfaceValue; 
			} 
			if ( IsInvoking( "StopBucketSlow" ) && !immune ) { 
				speedHelper -= bucketSlowValue; 
				bucketSlowDur = Mathf.Min( bucketSlowDur += 0.2f, bucketSlowTime );
				accelerationMods -= bucketDeccCurve.Evaluate( bucketSlowDur / bucketSlowTime );
			} 
			if ( IsInvoking( "StopCrystalEffect" ) && !immune ) { 
				speedHelper -= crystalEffectValue; 
				crystalDur = Mathf.Min( crystalDur += 0.2f, crystalTime );
				accelerationMods -= crystalDeccCurve.Evaluate( crystalDur / crystalTime );
			} 
			// While slowing-surface immunity runs, there is no turn penalty. f_turnDecCurrTime
			// keeps its value during this time.
			if ( IsInvoking( "StopSlowingSurfaceImmune" ) ) { 
				turnSpeedDecrease = 0f;
			} else if( Mathf.Abs(moveInput.x) >= f_turnDecTrigger ) {
				f_turnDecCurrTime = Mathf.Min( f_turnDecCurrTime += 0.2f, f_turnDecTime );
				// Grows while |x| input stays at or above the trigger. Example: 1.2 s of steering
				// gives 1.2 / 3 × 4 = 1.6 off the cap.
				turnSpeedDecrease = ( f_turnDecCurrTime / f_turnDecTime ) * f_turnDecMaxValue;
			} else {
				// Unwinds at the same 0.2 per tick once steering is light.
				f_turnDecCurrTime = Mathf.Max( f_turnDecCurrTime -= 0.2f,0 );
				turnSpeedDecrease = ( f_turnDecCurrTime / f_turnDecTime ) * f_turnDecMaxValue;
			}

			currentMaxSpeed = Mathf.Clamp( speedHelper - turnSpeedDecrease,minSpeed,maxSpeed );
		}
	}

	void OnDisable() {
		CancelInvoke( "UpdateSpeedParameters" );
	}

	/// <summary>
	/// Each starter cancels any pending Stop call and invokes it again, so a repeated pickup
	/// restarts the full duration instead of stacking. It also resets the ramp time.
	/// </summary>
	public void SpeedupHorse() {
		if( IsInvoking( "StopSpeedUp" ) ) {
			CancelInvoke( "StopSpeedUp" );
		}
		
		obstacleSpeedupDur = 0f;
		
		Invoke( "StopSpeedUp",obstacleSpeedupTime );
	}
	/// <summary>
	/// Empty by design; its pending Invoke is the "effect active" flag read via IsInvoking.
	/// </summary>
	void StopSpeedUp() {
	}

	public void SlowdownHorse() {
		if( IsInvoking( "StopSlowDown" ) ) {
			CancelInvoke( "StopSlowDown" );
		}

		// No ramp counter, so this slowdown is a flat reduction of obstacleSlowValue.
		Invoke( "StopSlowDown",obstacleSlowTime );
	}
	void StopSlowDown() {
	}
	
	public void EnterSlowingSurface() {
		onSlowingSurface = true;

	}
	public void LeaveSlowingSurface() {
		onSlowingSurface = false;

	}
	public void BucketPickedUp() {
		if( IsInvoking( "StopBucketSlow" ) ) {
			CancelInvoke( "StopBucketSlow" );
		}
		
		bucketSlowDur = 0f;
		Invoke( "StopBucketSlow", bucketSlowTime );
		// Also starts the HUD countdown for the bucket effect.
		o_playerSetup.playerHUD.SetPUTimer( PowerupType.Bucket, bucketSlowTime );
	}
	void StopBucketSlow() {
	}

	/// <summary>
	/// Ends the bucket slowdown at once by removing its pending flag.
	/// </summary>
	public void StopBucketEffect() {
		if( IsInvoking( "StopBucketSlow" ) ) {
			CancelInvoke( "StopBucketSlow" );
		}
	}
	
	public void ImmuneStarted() {
		if( IsInvoking( "StopImmune" ) ) {
			CancelInvoke( "StopImmune" );
		}
		
		immune = true;
		// Immunity lasts immuneTime seconds, and StopImmune clears the flag.
		Invoke( "StopImmune",immuneTime );
	}
	void StopImmune() {
		immune = false;
	}

	public void HorseshoeSpeedup() {
		if( IsInvoking( "StopHorseshoeSpeedup" ) ) {
			CancelInvoke( "StopHorseshoeSpeedup" );
		}
		
		horseShoe01Dur = 0f;
		
		Invoke( "StopHorseshoeSpeedup",horseShoe01Time );
	}
	void StopHorseshoeSpeedup() {
	}

	public void SlowingSurfaceImmuneStarted() {
		if( IsInvoking( "StopSlowingSurfaceImmune" ) ) {
			CancelInvoke( "StopSlowingSurfaceImmune" );
		}
		
		immuneToSlowingSurface = true;
		// Suppresses the surface penalty and, in UpdateSpeedParameters, the turn penalty.
		Invoke( "StopSlowingSurfaceImmune",immuneToSlowingSurfaceTime );
	}
	void StopSlowingSurfaceImmune() {
		immuneToSlowingSurface = false;
	}

	public void CrystalEffect() {
		if( IsInvoking( "StopCrystalEffect" ) ) {
			CancelInvoke( "StopCrystalEffect" );
		}
		
		crystalDur = 0f;
		Invoke( "StopCrystalEffect", crystalTime );
	}
	void StopCrystalEffect() {
	}

	/// <summary>
	/// Clears the three timed slowdowns. The slowing-surface penalty is left alone.
	/// </summary>
	public void HerbUsed() {
		if( IsInvoking( "StopSlowDown" ) ) {
			CancelInvoke( "StopSlowDown" );
		}
		if( IsInvoking( "StopBucketSlow" ) ) {
			CancelInvoke( "StopBucketSlow" );
		}
		if( IsInvoking( "StopCrystalEffect" ) ) {
			CancelInvoke( "StopCrystalEffect" );
		}
	}

	public void EnableSloMo() {
		// Halves target velocity and gallop playback. Start is the only place that sets it back to
		// 1.
		f_sloMo = 0.5f;
	}

	public bool IsSpeedup() {
		if( IsInvoking( "StopSpeedUp" ) ) {
			return true;
		} else if( IsInvoking( "StopHorseshoeSpeedup" ) ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reports pending timers only; it ignores immunity and the slowing surface.
	/// </summary>
	public bool IsSlowed() {
		if( IsInvoking( "StopSlowDown" ) ) {
			return true;
		} else if( IsInvoking( "StopBucketSlow" ) ) {
			return true;
		} else if( IsInvoking( "StopCrystalEffect" ) ) {
			return true;
		} 
		return false;
	}
}
