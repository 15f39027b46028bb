using UnityEngine;
using System.Collections;

public class PlayerNetwork : Photon.MonoBehaviour {

	#region Variables

	private bool b_initialized;
	private Transform tr_followedObject;	//transform will be added at run time
	private Timer timer;

	//photon player
	internal PhotonPlayer player;
	internal int myID;
	private string s_playerName;

	//store components
	internal PlayerSetup o_playerSetup;			//storing the whole player setup class to set several classes at once
	internal HorseMulti horseSetup;			//will be added at run time to get the correct horse type
	internal HorseAnim horseAnim;				//will be added at run time to get the anim
	internal ChrPlayerInput playerInput;

	private Vector3 correctPlayerPos = Vector3.zero;
	private Quaternion correctPlayerRot = Quaternion.identity;
	private string temp;		// fix for name mismatch

	private bool firstSync = true;
	#endregion

	public bool IsLocalPlayer { get { return photonView.isMine; } }

	public string PlayerName { get { return s_playerName; } }

	void Start() {
		player = photonView.owner;
		// Photon player IDs start at 1, so start slot is myID - 1; ID 3 uses slot 2.
		myID = player.ID;
		s_playerName = player.name;
		// Appends view ID and name, e.g. view 1001 of Guest12 adds "1001_Guest12".
		name += photonView.viewID + "_" + s_playerName;

		//the local start position
		Transform tr_startPos = StartPositions.instance.GetMyStartposTransform(myID - 1);

		//instantiate the player prefab at the position. Idea: Could be a random position of an array for all possible start positions?
		GameObject go_prefab = Instantiate(GameNetworkMgr.instance.playerPrefab, tr_startPos.position, tr_startPos.rotation) as GameObject;
		tr_followedObject = go_prefab.transform;
		timer = tr_followedObject.GetComponent<Timer>();

		//setting timer mode
		if (timer != null) {
			// Without a Timer, b_initialized stays false and serialization and interpolation do
			// nothing.
			b_initialized = true;
			timer.Mode = IsLocalPlayer == true ? TimerMode.Local : TimerMode.Remote;
			timer.IsAIplayer = false;
			timer.MyPlayerNetwork = this;
		} else {
			Debug.LogWarning("Timer component not found on followed object. This component turned off.", this);
			enabled = false;
		}
		
		//getting player setup class
		o_playerSetup = go_prefab.GetComponent<PlayerSetup>();
		o_playerSetup.Initialize(this);

		// Only direct children are checked, matched by exact name.
		foreach (Transform t in go_prefab.transform) {
			switch (t.name) {
				case "Superhorse":
					//player model, contain chariot and horse model
					horseSetup = t.GetComponent<HorseMulti>();
					horseSetup.o_playerSetup = o_playerSetup;
					horseAnim = t.GetComponent<HorseAnim>();
					horseAnim.MyPlayerSetup = o_playerSetup;
					break;
				case "ObstacleSensor":
					// Sensor and terrain hooks are wired only for the local player, so
					// slowing-surface checks stay off on remote copies.
					if (IsLocalPlayer) {
						ObstacleSensor sensor = t.GetComponent<ObstacleSensor>();
						sensor.MyPlayerSetup = o_playerSetup;
					}
					break;
				case "FrontPoint":
					if (IsLocalPlayer) {
						AlignToTerrain ata = t.GetComponent<AlignToTerrain>();
						ata.MyController = go_prefab.GetComponent<ChrController>();
					}
					break;
			}
		}
		// Needs a direct child named "Superhorse" with HorseMulti, or horseSetup is null here.
		horseSetup.myPlayerNetwork = this;
		horseSetup.Init();

		//player input
		if (horseAnim != null && IsLocalPlayer) {
			playerInput = go_prefab.GetComponent<ChrPlayerInput>();
			playerInput.MyHorseAnim = horseAnim;
			horseAnim.MyPlayerNetwork = this;
		}
		
		// Login resets this list before creating or joining a room.
		Global.l_players.Add(new SELLEZOMulti_Player(player, timer));
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if (b_initialized) {
			// Write and read order must match: position, rotation, progress, checkpoint, gallop
			// speed.
			if (stream.isWriting) {
				//sends information to the server
				stream.SendNext(tr_followedObject.position);
				stream.SendNext(tr_followedObject.rotation);

				// Progress is sent scaled by 100 and divided back on receipt; 0.42 goes out as 42.
				stream.SendNext(timer.RaceProgress * 100f);
				stream.SendNext(timer.CheckpointID);
				stream.SendNext(o_playerSetup.chrControl.GallopSpeed);
			} else {
				//receive information from the server
				correctPlayerPos = (Vector3)stream.ReceiveNext();
				correctPlayerRot = (Quaternion)stream.ReceiveNext();
				timer.RaceProgress = (float)stream.ReceiveNext() / 100f;
				timer.CheckpointID = (int)stream.ReceiveNext();
				o_playerSetup.chrControl.a_horse["Gallop1"].speed = (float)stream.ReceiveNext();

				// The first packet snaps into place; later ones are eased in by Update.
				if (firstSync) {
					tr_followedObject.position = correctPlayerPos;
					tr_followedObject.rotation = correctPlayerRot;
					firstSync = false;
				}
			}
		}
	}

	void Update() {
		if (b_initialized && IsLocalPlayer == false) {
			//this interpolation should be done on all enriched remote clients
			tr_followedObject.position = Vector3.Lerp(tr_followedObject.position, correctPlayerPos, Time.deltaTime * 5);
			tr_followedObject.rotation = Quaternion.Lerp(tr_followedObject.rotation, correctPlayerRot, Time.deltaTime * 5);
		}
	}

	#region RPC calls

	//called from PlayerSetup on gamestart
	[RPC]
	public void EventSetHorseType(string as_type) {
		// The owner rebroadcasts to Others, which excludes itself, so the call does not loop back;
		// remote copies apply it.
		if (IsLocalPlayer) {
			//local client has to send this event to the others
			photonView.RPC("EventSetHorseType", PhotonTargets.Others, as_type);
		} else {
			//wait until component horseSetup is initialized (ugly)
			StartCoroutine(WaitForHorseSetup(as_type));
		}
	}
	private IEnumerator WaitForHorseSetup(string as_type) {
		float f_timeOut = 0;
		// Polls every 0.1 s; after 10 s the warning repeats on each poll but waiting continues.
		while (!horseSetup) {
			f_timeOut += 0.1f;
			yield return new WaitForSeconds(0.1f);
			if (f_timeOut > 10f) {
				Debug.LogWarning("TimeOut on horse setup");
			}
		}
		horseSetup.Setup(as_type);
	}

	//called from timer at the start line or comparefinish.cs for the final lap
	[RPC]
	public void EventSetLapTime(int ai_lap, float af_time) {
		if (IsLocalPlayer) {
			//local client has to send this event to the others
			photonView.RPC("EventSetLapTime", PhotonTargets.Others, ai_lap, af_time);
		} else {
			//remote client sets the value in the timer class
			timer.SetRemoteLapTime(ai_lap, af_time);
		}
	}

	//called from PowerUpCollector
	[RPC]
	public void EventHorseJump() {
		if (IsLocalPlayer) {
			//local client has to send this event to the others
			photonView.RPC("EventHorseJump", PhotonTargets.Others);
		} else {
			horseAnim.SetState(HorseAnimState.Jump);
		}
	}

	//called from compareFinish.cs
	[RPC]
	public void EventHorseFinished(float af_finishTime) {
		if (IsLocalPlayer) {
			//set finish time for all
			for (int i=0; i < Global.l_players.Count; i++) {
				if (Global.l_players[i].i_ID == player.ID) {
					Global.l_players[i].f_finishTime = af_finishTime;
					Global.l_players[i].s_formattedFinishTime = Global.TimeFromValueMinSec(af_finishTime);
					Global.o_results.AddEntry(Global.l_players[i]);
				}
			}

			//local client has to send this event to the others
			photonView.RPC("EventHorseFinished", PhotonTargets.Others, af_finishTime);
		} else {
			for (int i=0; i < Global.l_players.Count; i++) {
				if (Global.l_players[i].i_ID == player.ID) {
					Global.l_players[i].f_finishTime = af_finishTime;
					Global.l_players[i].s_formattedFinishTime = Global.TimeFromValueMinSec(af_finishTime);
					Global.o_results.AddEntry(Global.l_players[i]);
				}
			}
		}
	}

	//called from PowerUpCollector
	[RPC]
	public void EventBucketAttached(int ai_bucketPhotonViewID) {
		if (IsLocalPlayer) {
			//local client has to send this event to the others
			photonView.RPC("EventBucketAttached", PhotonTargets.Others, ai_bucketPhotonViewID);
		} else {
			GameNetworkMgr.instance.DoBucketAttachedCall(ai_bucketPhotonViewID, o_playerSetup.powerupCollector);
		}
	}

	/// <summary>
	/// On a remote copy the RPC reaches all others; only the owner's copy applies it because of the
	/// isMine check below.
	/// </summary>
	public void SlowedByCrystal() {
		if (IsLocalPlayer) {
			//the local player gets slowed directly
			o_playerSetup.chrControl.CrystalEffect();
			o_playerSetup.puParticle.AddNewParticle((int)PowerupType.Crystal, o_playerSetup.chrControl.crystalTime);
		} else {
			//the owner of this player has to be told
			photonView.RPC("EventSlowedByCrystal", PhotonTargets.Others);
		}
	}

	[RPC]
	public void EventSlowedByCrystal() {
		if (IsLocalPlayer) {
			o_playerSetup.chrControl.CrystalEffect();
			o_playerSetup.puParticle.AddNewParticle((int)PowerupType.Crystal, o_playerSetup.chrControl.crystalTime);
		}
	}

	//called from PowerupParticle directly
	[RPC]
	public void EventCreatePUParticle(int ai_type, float af_time) {
		if (IsLocalPlayer) {
			photonView.RPC("EventCreatePUParticle", PhotonTargets.Others, ai_type, af_time);
		} else {
			o_playerSetup.puParticle.AddNewParticle(ai_type, af_time);
		}
	}
	#endregion

	#region subscribe to network events
	void OnEnable() {
		GameNetworkMgr.onRoomLeft += onRoomLeft;
	}

	void onRoomLeft() {
		// Network destroy disables this component, and OnDisable then removes the followed prefab.
		PhotonNetwork.Destroy(gameObject);
	}

	void OnDisable() {
		GameNetworkMgr.onRoomLeft -= onRoomLeft;
		// The followed prefab goes with this component whenever it is disabled.
		Destroy(tr_followedObject.gameObject);
	}
	#endregion
}
