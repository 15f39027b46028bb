/*
 * Runs the multiplayer race flow as a state machine driven by the OnSetStatus RPC: waiting for
 * players, a three-second start countdown, the race and the results. The master client runs a
 * 90-second lobby countdown and tracks ready flags sent through a buffered RPC. It starts the race
 * when everyone is ready or the countdown runs out. Starting spawns each client's own player and,
 * on the master only, AI fillers. Static events let other components react to game start, game
 * end, leaving the room and bucket attachment. A 60-second timeout after a finish returns every
 * client to the lobby.
 */
using UnityEngine;

public class GameNetworkMgr : Photon.MonoBehaviour
{
  public delegate void SimpleDelegate();

  public static event SimpleDelegate onGameStarted;
  public static event SimpleDelegate onGameEnded;
  public static event SimpleDelegate onRoomLeft;

  public delegate void BucketAttachDelegate(int bucketPhotonID, PowerUpCollector horsePUcollector);
  public static event BucketAttachDelegate onBucketAttached;

  public GameObject playerPrefab;
  public Transform playerNetworkPrefab;

  internal static GameNetworkMgr instance;

  GameState en_state;
  private PhotonView scenePV;
  private PhotonPlayer localPl;

  #region properties
  public GameState CurrentGameState
  {
    get { return en_state; }
  }
  #endregion

  private float f_startingTimer;
  private int i_startCountdown;
  private int i_finishTimeout;

  public void Awake()
  {
    // Without a connection the scene reloads and instance stays unset.
    if (!PhotonNetwork.connected)
    {
      Application.LoadLevel(Application.loadedLevelName);
      return;
    }

    instance = this;
    PhotonNetwork.isMessageQueueRunning = true;

    scenePV = photonView;
    localPl = PhotonNetwork.player;

    OnSetStatus((int)GameState.WaitingForPlayers);
  }

	private void Update()
  {
    if (!PhotonNetwork.connected) return;

    switch (en_state)
    {

      // Each client switches from Starting to Race on its own timer rather than by RPC. On the
      // last frame the value passed to the menu can be slightly below zero.
      case GameState.Starting:

        f_startingTimer -= Time.deltaTime;

        if (f_startingTimer <= 0f)
        {
          OnSetStatus((int)GameState.Race);
        }

        MultiMenu.Instance.CountdownValue(f_startingTimer);
      
        break;

    }
  }


  #region RPC
  [RPC]
  public void OnSetStatus(int ai_state)
  {
    GameState aen_state = (GameState)ai_state;
    Debug.Log("Set state to " + aen_state.ToString());

    en_state = aen_state;

    switch (en_state)
    {
      case GameState.WaitingForPlayers:

        if (MultiMenu.Instance.CurrentMenuState != MultiMenuState.Room) Invoke("SetMenutoRoom", 0.5f);

        // Only the master runs the lobby countdown, ticking once per second from 90.
        if (PhotonNetwork.isMasterClient)
        {
          i_startCountdown = 90;
          InvokeRepeating("StartCountdown", 1f, 1f);
        }

        break;

      case GameState.Starting:

        if (MultiMenu.Instance.CurrentMenuState != MultiMenuState.Starting) MultiMenu.Instance.ChangeGUI(MultiMenuState.Starting);

        // Update counts this down and switches to Race at zero.
        f_startingTimer = 3f;

        SpawnPlayer();

        if(onGameStarted != null) onGameStarted();

        // A fresh results list for each race, which the finish events fill.
        Global.o_results = new SMCMulti_RaceResults();
        Global.o_results.l_list = new System.Collections.Generic.List<SMCMulti_RaceResultEntry>();

        MultiMusicPlayer.Instance.PlayIngameMusic();

        break;

      case GameState.Race:

        if (MultiMenu.Instance.CurrentMenuState != MultiMenuState.InGame) MultiMenu.Instance.ChangeGUI(MultiMenuState.InGame);

        RouteSelector.instance.SetMinimapCamera(true);
	      
        break;

      case GameState.Results:

        if (MultiMenu.Instance.CurrentMenuState != MultiMenuState.Results) MultiMenu.Instance.ChangeGUI(MultiMenuState.Results);

        RouteSelector.instance.SetMinimapCamera(false);

        if(onGameEnded != null) onGameEnded();

        GAHandler.Instance.SendRaceParams();

        break;
    }

    // Leaving the waiting state for any reason stops the lobby countdown.
    if (en_state != GameState.WaitingForPlayers && IsInvoking("StartCountdown")) CancelInvoke("StartCountdown");
  }

  void SetMenutoRoom()
  {
    MultiMenu.Instance.ChangeGUI(MultiMenuState.Room); 
  }

  /// <summary>
  /// Marks the given player ready in the local custom properties. On the master, the race starts
  /// once every player in the list is ready. The call is sent buffered, so clients that join later
  /// replay the earlier ready calls.
  /// </summary>
  [RPC]
  void PlayerReady(int playerID, PhotonMessageInfo info)
  {
    PhotonPlayer pl = PhotonPlayer.Find(playerID);

    if (pl != null)
    {
      pl.customProperties["ready"] = true;
    }

    if (GAHandler.Instance == null)
    {
      var go = new GameObject();
      go.name = "_GA Handler";
      go.AddComponent<GAHandler>();
    }

    if (PhotonNetwork.isMasterClient)
    {
      bool b_allReady = true;

      // the master client checks the room status :D
      foreach (PhotonPlayer player in PhotonNetwork.playerList)
      {
        if (!PlayerIsReady(player))
        {
          b_allReady = false;
          break;
        }
      }

      if (b_allReady)
      {
        StartRace();
      }
    }
  }

  /// <summary>
  /// Sends the start positions first, then switches all clients to Starting and closes the room to
  /// new players.
  /// </summary>
  void StartRace()
  {
    StartPositions.instance.SendRandompos();
    scenePV.RPC("OnSetStatus", PhotonTargets.All, (int)GameState.Starting);

    if (PhotonNetwork.isMasterClient) PhotonNetwork.room.open = false;
  }


  [RPC]
  void SpawnPlayer()
  {
    Debug.Log("-- spawn player");

    // Every client spawns its own networked player at this object's position.
    PhotonNetwork.Instantiate("Multi/" + playerNetworkPrefab.name, transform.position, transform.rotation, 0);

    if (PhotonNetwork.isMasterClient)
    {
      bool b_addAI = (PlayerPrefs.GetInt("fillUpWithAI") == 1);

      if (b_addAI)
      {
        // With maxPlayers 6 and 2 humans this gives 4 AIs, numbered 3 to 6, named AI_3 to AI_6 and
        // placed in start slots 2 to 5. If the room is full or over, the loop does not run.
        int ai_count = PlayerPrefs.GetInt("maxPlayers") - PhotonNetwork.playerList.Length;

        for (int ii = 0; ii < ai_count; ii++)
        {
          int playerNumber = PhotonNetwork.playerList.Length + (ii+1);

          Transform aiTransform = StartPositions.instance.GetMyStartposTransform(playerNumber-1);

          object[] instantiationData = new object[2];
          instantiationData[0] = playerNumber;
          instantiationData[1] = "AI_"+(playerNumber);

          // The scene object carries the ID and name that AINetwork.Start reads.
          GameObject playerAI = PhotonNetwork.InstantiateSceneObject("Multi/AINetwork", aiTransform.position, aiTransform.rotation, 0, instantiationData);
        }
      }
    }
  }

  [RPC]
  public void StartPositionOrder(string as_order)
  {
    // The master relays the order to the others and does not apply it itself.
    if (PhotonNetwork.isMasterClient)
    {
      //send to everyone
      scenePV.RPC("StartPositionOrder", PhotonTargets.Others, as_order);
    }
    else
    {
      StartPositions.instance.SetOrder(as_order);
    }
  }

  [RPC]
  void StartCountdownValue(int ai_value)
  {
    MultiMenu.Instance.SetStartCountdown(ai_value);
  }

  void StartCountdown()
  {
    i_startCountdown--;

    photonView.RPC("StartCountdownValue", PhotonTargets.All, i_startCountdown);

    // One tick before the start, the master disconnects every remote player who is not ready.
    if (i_startCountdown == 1)
    {
      foreach (PhotonPlayer player in PhotonNetwork.playerList)
      {
        if (!PlayerIsReady(player) && !player.isLocal)
        {
          PhotonNetwork.CloseConnection(player);
        }
      }
    }

    // At zero the race starts whether or not everyone is ready.
    if (i_startCountdown <= 0)
    {
      CancelInvoke("StartCountdown");
      StartRace();
    }
  }

  [RPC]
  void StartFinishTimeout()
  {
    // The guard keeps repeated finish messages from restarting the timeout.
    if (!IsInvoking("FinishTimeoutCounter"))
    {
      i_finishTimeout = 60;
      InvokeRepeating("FinishTimeoutCounter", 1f, 1f);
    }
  }

  /// <summary>
  /// The first call on a client starts the 60-second timeout on all clients.
  /// </summary>
  public void PlayerFinished()
  {
    if (!IsInvoking("FinishTimeoutCounter"))
    {
      photonView.RPC("StartFinishTimeout", PhotonTargets.All);
    }
  }

  /// <summary>
  /// The label shows 60 down to 0. On the 61st tick the counter drops below zero and the client
  /// goes back to the lobby.
  /// </summary>
  void FinishTimeoutCounter()
  {
    MultiMenu.Instance.SetFinishTimeoutLabel(i_finishTimeout);
    i_finishTimeout--;

    if (i_finishTimeout < 0)
    {
      CancelInvoke("FinishTimeoutCounter");
      MultiMenu.Instance.BtnLobby();
    }
  }

  #endregion

  /// <summary>
  /// A player without a ready key counts as not ready.
  /// </summary>
  public bool PlayerIsReady(PhotonPlayer pl)
  {
    if (pl.customProperties.ContainsKey("ready") && (bool)pl.customProperties["ready"])
    {
      return true;
    }
    else
    {
      return false;
    }
  }

  public void PlayerReadyPressed()
  {
    scenePV.RPC("PlayerReady", PhotonTargets.AllBuffered, localPl.ID);
  }

  /// <summary>
  /// Raises onRoomLeft before leaving, so subscribers such as AINetwork can destroy their network
  /// objects while still in the room.
  /// </summary>
  public void LeaveRoom()
  {
    if(onRoomLeft != null) onRoomLeft();

    localPl.customProperties["ready"] = false;
    PhotonNetwork.LeaveRoom();

    Application.LoadLevel(Application.loadedLevelName);
  }

  public void DoBucketAttachedCall(int ai_viewID, PowerUpCollector ao_puCollector)
  {
    if (onBucketAttached != null) onBucketAttached(ai_viewID, ao_puCollector);
  }

  #region master client switched
  public void OnLeftRoom()
  {
    Debug.Log("OnLeftRoom (local)");

    // back to main menu 
    Application.LoadLevel(Application.loadedLevelName);
  }

  public void OnMasterClientSwitched(PhotonPlayer player)
  {
    Debug.Log("OnMasterClientSwitched: " + player);
  }
  #endregion


  #region other Photon Callbacks
  public void OnDisconnectedFromPhoton()
  {
    Debug.Log("OnDisconnectedFromPhoton");

    localPl.customProperties["ready"] = false;

    // back to main menu 
    Application.LoadLevel(Application.loadedLevelName);
  }

  public void OnPhotonPlayerConnected(PhotonPlayer player)
  {
    Debug.Log("OnPhotonPlayerConnected: " + player);
  }

  public void OnPhotonPlayerDisconnected(PhotonPlayer player)
  {
    Debug.Log("OnPlayerDisconnected: " + player);
  }

  public void OnReceivedRoomList()
  {
    Debug.Log("OnReceivedRoomList");
  }

  public void OnReceivedRoomListUpdate()
  {
    Debug.Log("OnReceivedRoomListUpdate");
  }

  public void OnConnectedToPhoton()
  {
    Debug.Log("OnConnectedToPhoton");
  }

  public void OnFailedToConnectToPhoton()
  {
    Debug.Log("OnFailedToConnectToPhoton");
  }

  public void OnPhotonInstantiate(PhotonMessageInfo info)
  {
    Debug.Log("OnPhotonInstantiate " + info.sender);      // you could use this info to store this or react
  }
  #endregion
}
