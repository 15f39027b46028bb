using UnityEngine;

/// <summary>
/// SetUp the local player and the dummy on remote clients..
/// </summary>
public class PlayerSetup : MonoBehaviour {

	#region Variables

    // components
    public ChrController chrControl;

    public MonoBehaviour playerControl;
    public MonoBehaviour aiControl;

    public HorseMulti horseTypeSetup; //script HorseMulti / HorseMongol

    public PowerUpCollector puCollector;
    public PlayerNetwork playerNetwork;
    public PowerUpCollector powerupCollector;
    public PlayerHUD playerHUD;
    public PowerupParticle puParticle;

    internal Timer playerTimer;

    public ChrPlayerInput playerInput;
    public CharacterController chrController;

    public MultiPlayerName playerName; //displayname over the head of the player

    internal int i_myID;
    internal string s_myID = string.Empty;

    internal string myName = string.Empty;

    public GameObject go_myIndicator;
    public GameObject go_opponentIndicator;

    // AI only

    public bool isLocalPlayer;
    public bool isAIplayer;

    public AINetwork aiNetwork;
	public ChrAIInput aiInput;

    PhotonView AIphotonView;
	#endregion

	//called by players. Known from photonView
	public void Initialize (PlayerNetwork pn) {
		playerNetwork = pn;

		i_myID = playerNetwork.myID;

		// String form of the ID kept for callers that need text.
		s_myID = i_myID.ToString();
		myName = playerNetwork.PlayerName;
		//set by PlayerNetwork
		isAIplayer = false;
		

		// Local player gets camera, input and own indicator; remote copies become passive dummies.
		if (pn.photonView.isMine) {
			//local player
			Global.o_localPlayerSetup = this;
			isLocalPlayer = true;
			SmoothFollowMulti cameraScript = FindObjectOfType(typeof (SmoothFollowMulti)) as SmoothFollowMulti;
			if (cameraScript) {
				//we can do this only if we are the local player
				Transform camTarget = transform.FindChild("CameraTarget");
				if (camTarget != null) {
					cameraScript.target = camTarget;
				} else {
					cameraScript.target = transform;
				}
			}

			playerControl.enabled = true;
			aiControl.enabled = false;
			
			playerName.gameObject.SetActive(false);
			go_myIndicator.SetActive(true);
			
		} else {
			isLocalPlayer = false;
			// Remote copies do not simulate physics; PlayerNetwork moves them from received data.
			rigidbody.isKinematic = true; //testing, not sure if needed
			
			playerControl.enabled = false;
			aiControl.enabled = false;
			puCollector.enabled = false;
			
			// The CharacterController is removed so only network data positions the dummy.
			Destroy(GetComponent<CharacterController>());
			playerName.SetName(myName);
			go_opponentIndicator.SetActive(true);
		}
		playerTimer = GetComponent<Timer>();
		// The timer is started in every branch.
		playerTimer.StartTimer();
	}

	//called by AI on master client
	public void Initialize (AINetwork an) {
		aiNetwork = an;
		i_myID = aiNetwork.myID;
		s_myID = i_myID.ToString();
		myName = aiNetwork.AIName;
		playerName.SetName(myName);
		isAIplayer = true;
		isLocalPlayer = false;

		// AI is only driven on the master client; other clients get a passive copy.
		if (PhotonNetwork.isMasterClient) {
			playerControl.enabled = false;
			aiControl.enabled = true;
		} else {
			rigidbody.isKinematic = true; //testing, not sure if needed
			playerControl.enabled = false;
			aiControl.enabled = false;
			puCollector.enabled = false;
		}

		go_opponentIndicator.SetActive(true);
		// Every AI copy loses its CharacterController, the master's included.
		Destroy(GetComponent<CharacterController>());
		playerTimer = GetComponent<Timer>();
		playerTimer.StartTimer();
	}

}
