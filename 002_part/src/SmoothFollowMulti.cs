/*
 * Third-person race camera that follows a target from behind, kept as one instance across scene
 * loads. Awake keeps the first camera and destroys any later one; a load of "MultiRace2" puts it
 * back to its starting pose, any other scene destroys it. Each LateUpdate eases yaw, height and
 * field of view toward values taken from the target's running speed, reading the ChrController
 * found on the target's parent on the first frame with a target. Game start and end events switch
 * the sepia effect, and after the end the target is slowly spun.
 */
using UnityEngine;

public class SmoothFollowMulti : MonoBehaviour
{
	private float wantedFOV;
	private float currentFOV;
	private float wantedRotationAngle;
	private float currentRotationAngle;
	private float f_heightAboveTarget;
	private float wantedHeight;
	private float currentHeight;
	
	private Transform tr_this;
	private Camera myCam;
	
	private bool wasSetup;
	internal static SmoothFollowMulti Instance;
	private ChrController myController;
	
	private Vector3 v_startPos;
	private Vector3 v_startRot;
	
	public Transform target;
	
	public float distance = 10.0f;
	public float minFOV = 40f;
	public float maxFOV = 50f;
	public float FOVdamping = 2f;
	public float rotationDamping = 3f;
	public float heightDamping = 2f;
	public float minHeight = 1.5f;
	public float maxHeight = 2.5f;
	
	
	private void Awake()
	{
		// the level reloads into the room with a second camera: the first one goes on
		if (Instance != null) { DestroyImmediate(gameObject); return; }
		Instance = this;
		name = "MultiCamera";
		SendMessage("InstantSetSepia", true);
		
		DontDestroyOnLoad(gameObject);

		tr_this = transform;
		v_startPos = tr_this.position;
		v_startRot = tr_this.eulerAngles;
	}
	
	/// <summary>
	/// Instance is cleared before destroying, so a camera in the next multiplayer scene can take
	/// over.
	/// </summary>
	private void OnLevelWasLoaded(int ai_level)
	{
		if(Application.loadedLevelName == "MultiRace2")
		{
			tr_this.position = v_startPos;
			tr_this.eulerAngles = v_startRot;
		}
		else
		{
			Instance = null;
			Destroy(gameObject);
		}
	}
	
	private void Start()
	{
		myCam = camera;
		wasSetup = false;
	}
	
	private void Setup()
	{
		wasSetup = true;
		// Needs the target to have a parent carrying a ChrController, or LateUpdate fails when it
		// reads the speed.
		myController = target.parent.GetComponent<ChrController>();
	}
	
	
	private void LateUpdate()
	{
		if(target == null) 
		{
			return;
		}
		
		if(!wasSetup)
		{
			Setup();
		}
		
		// Faster running lowers the camera: min 1.5, max 2.5 and speed 0.4 give 2.1 above the
		// target.
		f_heightAboveTarget = maxHeight - (myController.SpeedPercentRunning * (maxHeight - minHeight));

		RaycastHit hit;
		if(Physics.Raycast(target.position, Vector3.up, out hit, f_heightAboveTarget))
		{
			// A ceiling inside that height pulls the camera to 90% of the gap, which keeps it
			// below the ceiling.
			f_heightAboveTarget = hit.distance * 0.9f;
		}
		
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + f_heightAboveTarget;

		currentRotationAngle = tr_this.eulerAngles.y;
		currentHeight = tr_this.position.y;
		
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		tr_this.position = target.position;
		// Horizontal placement uses only the eased yaw, distance units behind the target; the
		// height is set separately below.
		tr_this.position -= currentRotation * Vector3.forward * distance;

		wantedFOV = minFOV + (myController.SpeedPercentRunning * (maxFOV - minFOV));
		// currentFOV starts at 0, so on the first frames the view widens from 0 toward the target
		// value.
		currentFOV = Mathf.Lerp(currentFOV, wantedFOV, FOVdamping * Time.deltaTime);
		myCam.fieldOfView = currentFOV;

		Vector3 v_pos = tr_this.position;
		v_pos.y = currentHeight;
		tr_this.position = v_pos;
		
		tr_this.LookAt(target);
	}
	
	private void OnEnable()
	{
		GameNetworkMgr.onGameStarted += new GameNetworkMgr.SimpleDelegate(onGameStarted);
		GameNetworkMgr.onGameEnded += new GameNetworkMgr.SimpleDelegate(onGameEnded);
	}
	
	private void onGameStarted()
	{
		SendMessage("SetSepia", false);
	}
	
	private void onGameEnded()
	{
		SendMessage("SetSepia", true);
		// About every 0.03 s the target turns 0.45 degrees, about 15 degrees a second, and the
		// camera follows its yaw, which gives a slow orbit.
		InvokeRepeating("RotateTarget", 0.03f, 0.03f);
	}
	
	private void RotateTarget()
	{
		if(target == null)
		{
			CancelInvoke("RotateTarget");
			return;
		}
		
		
		target.Rotate(Vector3.up * 0.03f * 15);
	}
	
	private void OnDisable()
	{
		GameNetworkMgr.onGameStarted -= new GameNetworkMgr.SimpleDelegate(onGameStarted);	
		GameNetworkMgr.onGameEnded -= new GameNetworkMgr.SimpleDelegate(onGameEnded);
		// Stops the spin as well, since the event handlers are unhooked here.
		CancelInvoke("RotateTarget");
	}
}
