using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Login : MonoBehaviour {

	//This Photon stuff is influenced by the Unity Tutorial

	//singleton pattern
	internal static Login Instance = null;

	private string roomName;
	private Vector2 scrollPos = Vector2.zero;
	private bool connectFailed = false;
	private string key;
	private int i_maxPlayers;
	private bool b_fillUpWithAI;
	private bool b_roomSelected;
	private GameObject go_levelLoader;

	public string RoomName {
		get { return roomName; }
		set { roomName = value; }
	}

	public int MaxPlayers {
		get { return i_maxPlayers; }
		set { i_maxPlayers = value; }
	}

	public bool FillupWithAI {
		get { return b_fillUpWithAI; }
		set { b_fillUpWithAI = value; }
	}
	public bool RoomSelected {
		get { return b_roomSelected; }
		set { b_roomSelected = value; }
	}

	void Awake() {
		Instance = this;
		b_roomSelected = false;

		// No new connection is started when already connected or connecting, e.g. on returning to
		// this scene.
		if (PhotonNetwork.connected == false && PhotonNetwork.connectionState != ConnectionState.Connecting) {
			// Photon only puts clients with the same game version string in the same lobby.
			PhotonNetwork.ConnectUsingSettings("1.0");
		}
		PhotonNetwork.logLevel = PhotonLogLevel.ErrorsOnly;

		key = "playerName";
		// A saved name wins; otherwise an existing Photon name is kept, else a Guest name with a
		// number from 1 to 9998.
		if (PlayerPrefs.HasKey(key)) {
			PhotonNetwork.playerName = PlayerPrefs.GetString(key);
		} else if (string.IsNullOrEmpty(PhotonNetwork.playerName)) {
			PhotonNetwork.playerName = "Guest" + Random.Range(1,9999);
		}

		key = "maxPlayers";
		if (!PlayerPrefs.HasKey(key)) {
			// Defaults are written on first run, so the reads below always find a key.
			PlayerPrefs.SetInt(key, 8);
		}
		i_maxPlayers = PlayerPrefs.GetInt(key);

		key = "fillUpWithAI";
		if (!PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetInt(key, 1);
		}
		// Any stored value other than 1 reads as false.
		b_fillUpWithAI = PlayerPrefs.GetInt(key) == 1 ? true : false;

		// Random names from 1 to 999 can collide; CreateRoom then fails and
		// OnPhotonCreateRoomFailed shows a message.
		roomName = "myRoom_" + Random.Range(1,1000);

		//we need a specific event, when we are coming from a fungus race
		go_levelLoader = GameObject.Find("LevelLoader");
	}

	void Start() {
		MultiMenu.Instance.o_roomName.value = roomName;
		MultiMenu.Instance.o_playerName.value = PhotonNetwork.playerName;
		MultiMenu.Instance.o_routeSelect.text = "route " + (RouteSelector.instance.SelectedRoute + 1);
		MultiMenu.Instance.o_playerNumberSelect.text = "max players: " + i_maxPlayers;
		MultiMenu.Instance.o_fillupAI.value = b_fillUpWithAI;
		// The leave button only shows when a LevelLoader exists, since LeaveLobby sends to it.
		MultiMenu.Instance.go_leaveBtn.SetActive(go_levelLoader != null);
		MultiMusicPlayer.Instance.PlayLobbyMusic();
	}

	void Update () {
		if (!PhotonNetwork.connected) {
			if (PhotonNetwork.connectionState == ConnectionState.Connecting) {
				if (MultiMenu.Instance.CurrNetMessageState != NetMessageState.Connecting) {
					MultiMenu.Instance.SetNetMessage("Connecting...", NetMessageState.Connecting);
				}
			} else if (!connectFailed) {
				if (MultiMenu.Instance.CurrNetMessageState != NetMessageState.NotConnected) {
					MultiMenu.Instance.SetNetMessage("Not connected.", NetMessageState.NotConnected);
				}
			}
		
			if (connectFailed) {
				if (MultiMenu.Instance.CurrNetMessageState != NetMessageState.ConnectionFailed) {
					MultiMenu.Instance.SetNetMessage("Connection failed.", NetMessageState.ConnectionFailed);
				}
			}
			
			// Nothing below runs while disconnected.
			return;
		} else if (MultiMenu.Instance.CurrNetMessageState == NetMessageState.Connecting ||
		           MultiMenu.Instance.CurrNetMessageState == NetMessageState.NotConnected ||
		           MultiMenu.Instance.CurrNetMessageState == NetMessageState.ConnectionFailed) {
			// Only connection messages are cleared; other messages stay.
			MultiMenu.Instance.SetNetMessage(string.Empty, NetMessageState.None);
		}
		
		// Falls back to the lobby unless a room is chosen or a message is showing.
		if (MultiMenu.Instance.CurrentMenuState != MultiMenuState.Lobby && b_roomSelected == false && MultiMenu.Instance.CurrentMenuState != MultiMenuState.Message) {
			MultiMenu.Instance.ChangeGUI(MultiMenuState.Lobby);
		}

		if(PhotonNetwork.GetRoomList().Length == 0) {
			// NoRoomAvailable is only called when the UI is not already in that state, not every
			// frame.
			if (MultiMenu.Instance.go_infoLine.activeSelf != true || MultiMenu.Instance.go_joinLine.activeSelf == true) {
				MultiMenu.Instance.NoRoomAvailable();
			}
		} else {
			if (PhotonNetwork.GetRoomList().Length > 0 && MultiMenu.Instance.go_infoLine.activeSelf == true) {
				MultiMenu.Instance.go_infoLine.SetActive(false);
			}
		}
	}

	void OnDisable() {
		Instance = null;
	}

	public void Reconnect() {
		connectFailed = false;
		PhotonNetwork.ConnectUsingSettings("1.0");
	}

	public void CreateRoom() {
		if (Global.l_players != null && Global.l_players.Count > 0) {
			Global.l_players.Clear();
		}
		// Creating or joining always starts from a fresh empty player list.
		Global.l_players = new List<SELLEZOMulti_Player>();


		//...and the list of properties that need to be visible in the lobby:
		string[] roomPropsInLobby = { "route" };

		//In the "hash" variable we store the actual propertie(s) for the room:
		ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable(){ {"route", RouteSelector.instance.SelectedRoute} };

		key = "maxPlayers";
		// Menu settings are saved only when a room is created.
		PlayerPrefs.SetInt(key, i_maxPlayers);
		key = "fillUpWithAI";
		PlayerPrefs.SetInt(key, (b_fillUpWithAI == true ? 1 : 0));

		// Visible and open room, capped at i_maxPlayers; "route" is listed in the lobby so joiners
		// can read it.
		PhotonNetwork.CreateRoom(roomName, true, true,  i_maxPlayers, hash, roomPropsInLobby);
	}

	public void JoinRoom(RoomInfo roomInfo) {
		if (Global.l_players != null && Global.l_players.Count > 0) {
			Global.l_players.Clear();
		}
		Global.l_players = new List<SELLEZOMulti_Player>();

		//we get the route from the attached properties -_-
		RouteSelector.instance.SelectedRoute = (int)roomInfo.customProperties["route"];
		// The route must be set before joining so the game scene uses the host's route.
		PhotonNetwork.JoinRoom(roomInfo.name);
	}

	public void LeaveLobby() {
		go_levelLoader.SendMessage("LoadLevelName", "Gate");
	}
	// PHOTON EVENTS ----------

	void OnJoinedRoom() {
		// For a room this player created, both callbacks start this coroutine; MoveToGameScene
		// lets only one load.
		StartCoroutine(MoveToGameScene());
	}
	
	void OnCreatedRoom() {
		Debug.Log("OnCreatedRoom");
		StartCoroutine(MoveToGameScene());
	}

	void OnDisconnectedFromPhoton() {
		Debug.Log("Disconnected from Photon.");
	}

	void OnFailedToConnectToPhoton(object parameters) {
		this.connectFailed = true;
		Debug.Log("OnFailedToConnectToPhoton. StatusCode: " + parameters);
	}

	void OnPhotonCreateRoomFailed() {
		Debug.Log("Failed to create room.");
		MultiMenu.Instance.SetMessageText("Failed to create room. Another room may already exist with the same name.");
	}
	// --------- PHOTON EVENTS

	IEnumerator MoveToGameScene() {
		// Wait for the PhotonPlayer to spawn in the room before trying to load the next scene.
		// We must wait to ensure that the Scene doesn't unload on us while were in the middle of loading something.
		// It should only be set to false in one place (here) or the game won't load.
		while (PhotonNetwork.room == null)
			yield return 0;      // Wait one frame             
		// Photon calls both OnCreatedRoom and OnJoinedRoom for a room this player creates: the level loads once
		if (!this.enabled)
			yield break;

		// Photon stops dispatching incoming messages until isMessageQueueRunning is set true
		// again, so nothing arrives mid-load.
		PhotonNetwork.isMessageQueueRunning = false;
		// Reloads the current scene.
		Application.LoadLevel(Application.loadedLevelName);
		// The second coroutine from the other callback sees enabled false and exits.
		this.enabled = false;
	}
}
