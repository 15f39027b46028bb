/*
 * Drives one AI racer across the network. The Photon object carries an ID and a name in its
 * instantiation data. Start spawns a separate local player prefab, wires its horse, sensor and
 * timer components to each other, and registers it in Global.l_players. The owning client streams
 * the spawned object's pose, race progress, checkpoint and gallop speed, while other clients copy
 * those values and ease the object toward the received pose each frame. Each Event method, when
 * called on the owner, rebroadcasts itself to the other clients, and on those clients it applies
 * the effect locally.
 */
using UnityEngine;
using System;
using System.Collections;

public class AINetwork : Photon.MonoBehaviour
{
  /// <summary>
  /// Set only when the spawned prefab has a Timer. Until then, OnPhotonSerializeView and Update do
  /// nothing.
  /// </summary>
  private bool b_initialized = false;

  private Transform tr_followedObject;
  private Timer timer;

  internal PlayerSetup o_playerSetup;
  private HorseMulti horseSetup;
  internal HorseAnim horseAnim;

  internal ChrAIInput aiInput;

  internal int myID;

  private string s_aiName;


  // Values that will be synchronized over network.
  private Vector3 correctPlayerPos = Vector3.zero; // We lerp towards this
  private Quaternion correctPlayerRot = Quaternion.identity; // We lerp towards this
  // Used to determine if this gameObject has been set up.
  private bool firstSync = true;

  #region properties

  public bool IsLocalAI
  {
    get { return photonView.isMine; }
  }

  public string AIName
  {
    get { return s_aiName; }
  }
  #endregion

  void Start()
  {
    // Index 0 holds the numeric ID and index 1 the display name, in the order
    // GameNetworkMgr.SpawnPlayer fills them, for example 3 and "AI_3".
    myID = Convert.ToInt32(photonView.instantiationData[0]);
    s_aiName = photonView.instantiationData[1].ToString();

    name += photonView.viewID + "_" + s_aiName;

    // The raced object comes from a plain Instantiate, not a network instantiation, so every
    // client makes its own copy. OnDisable destroys it.
    GameObject player = (GameObject)Instantiate(GameNetworkMgr.instance.playerPrefab, transform.position, transform.rotation);
    tr_followedObject = player.transform;

    timer = tr_followedObject.GetComponent<Timer>();

    if (timer != null)
    {
      // Only register laptimes when it's an AI we control
      b_initialized = true;

      // Remote copies get their lap times through EventSetLapTime instead.
      timer.Mode = IsLocalAI ? TimerMode.Local : TimerMode.Disabled;
      timer.IsAIplayer = true;
      timer.MyAINetwork = this;
    }
    else
    {
      Debug.LogWarning("Timer component not found on followed object. This component turned off.", this);
      enabled = false;
    }

    o_playerSetup = player.GetComponent<PlayerSetup>();
    o_playerSetup.Initialize(this);

    // Wires components by child name, and the sensor and terrain aligner are hooked up only on the
    // owning client. A child named Superhorse with a HorseMulti is required, because horseSetup is
    // used right after this loop.
    foreach (Transform child in player.transform)
    {
      if (child.name == "Superhorse")
      {
        horseSetup = child.GetComponent<HorseMulti>();
        horseSetup.o_playerSetup = o_playerSetup;

        horseAnim = child.GetComponent<HorseAnim>();
        horseAnim.MyPlayerSetup = o_playerSetup;
      }
      else if (child.name == "ObstacleSensor" && IsLocalAI)
      {
        child.GetComponent<ObstacleSensor>().MyPlayerSetup = o_playerSetup;
      }
      else if (child.name == "FrontPoint" && IsLocalAI)
      {
        child.GetComponent<AlignToTerrain>().MyController = player.GetComponent<ChrController>();
      }
    }

    horseSetup.myAINetwork = this;
    horseSetup.InitAI();


    // Only the owner gets AI input, so remote copies are moved only by synchronized values.
    if (horseAnim != null && IsLocalAI)
    {
      aiInput = player.GetComponent<ChrAIInput>();
      aiInput.MyHorseAnim = horseAnim;
      horseAnim.MyAINetwork = this;
    }

    Global.l_players.Add(new SELLEZOMulti_Player(s_aiName, myID, timer));
  }

  void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
  {
    if (!b_initialized) return;

    // The read order must match the write order: position, rotation, progress, checkpoint, gallop
    // speed. Progress is sent times 100 and divided by 100 on receipt, so 0.42 travels as 42 and
    // arrives as 0.42.
    if (stream.isWriting)
    {
      // We own this player: send the others our data
      stream.SendNext(tr_followedObject.position);
      stream.SendNext(tr_followedObject.rotation);
      stream.SendNext(timer.RaceProgress * 100f);
      stream.SendNext(timer.CheckpointID);
      stream.SendNext(o_playerSetup.chrControl.GallopSpeed);
    }
    else
    {
      //Network player, receive data
      correctPlayerPos = (Vector3)stream.ReceiveNext();
      correctPlayerRot = (Quaternion)stream.ReceiveNext();
      timer.RaceProgress = (float)stream.ReceiveNext()/100f;
      timer.CheckpointID = (int)stream.ReceiveNext();
      // The received gallop speed sets the playback speed of the Gallop1 animation, not any
      // movement value.
      o_playerSetup.chrControl.a_horse["Gallop1"].speed = (float)stream.ReceiveNext();

      if (firstSync)
      {
        // We do not want to put in the lerping for the first sync
        tr_followedObject.position = correctPlayerPos;
        tr_followedObject.rotation = correctPlayerRot;

        firstSync = false;
      }
    }
  }

  void Update()
  {
    if (b_initialized)
    {
      // Remote copies close a share of the gap equal to deltaTime * 5 each frame, about 8% at 60
      // fps, so they ease toward the last received pose.
      if (!IsLocalAI)
      {
        // Set position and rotation
        tr_followedObject.position = Vector3.Lerp(tr_followedObject.position, correctPlayerPos, Time.deltaTime * 5);
        tr_followedObject.rotation = Quaternion.Lerp(tr_followedObject.rotation, correctPlayerRot, Time.deltaTime * 5);
      }
    }
  }

  // RPC
  [RPC]
  public void EventSetHorseType(string as_type)
  {
    // The owner forwards the horse type to the other clients. Receivers wait for horseSetup, which
    // Start assigns, before applying it.
    if (IsLocalAI) photonView.RPC("EventSetHorseType", PhotonTargets.Others, as_type);
    else StartCoroutine(WaitForHorseSetup(as_type));
  }
  /// <summary>
  /// Polls every 0.1 s and gives up after about 10 s, or roughly 100 polls, logging a warning and
  /// leaving the horse type unapplied.
  /// </summary>
  private IEnumerator WaitForHorseSetup(string as_type)
  {
    float f_timeOut = 0f;
    while (!horseSetup)
    {
      f_timeOut += 0.1f;
      yield return new WaitForSeconds(0.1f);

      if (f_timeOut > 10f)
      {
        Debug.LogWarning("TimeOut on horse setup");
        yield break;
      }
    }

    horseSetup.Setup(as_type);
  }

  [RPC]
  public void EventSetLapTime(int ai_lap, float af_time)
  {
    if (IsLocalAI) photonView.RPC("EventSetLapTime", PhotonTargets.Others, ai_lap, af_time);
    else timer.SetRemoteLapTime(ai_lap, af_time);
  }

  [RPC]
  public void EventHorseJump()
  {
    if (IsLocalAI) photonView.RPC("EventHorseJump", PhotonTargets.Others);
    else horseAnim.SetState(HorseAnimState.Jump);
  }

  [RPC]
  public void EventHorseFinished(float af_finishTime)
  {
    // Both branches set the finish time on every Global.l_players entry whose ID matches myID and
    // add that entry to the race results; only the owner rebroadcasts. If no entry matches,
    // nothing is recorded.
    if (IsLocalAI)
    {
      for (int ii = 0; ii < Global.l_players.Count; ii++)
      {
        if (Global.l_players[ii].i_ID == myID)
        {
          Global.l_players[ii].f_finishTime = af_finishTime;
          Global.l_players[ii].s_formattedFinishTime = Global.TimeFromValueMinSec(af_finishTime);

          Global.o_results.AddEntry(Global.l_players[ii]);
        }
      }

      photonView.RPC("EventHorseFinished", PhotonTargets.Others, af_finishTime);
    }
    else 
    {
      for (int ii = 0; ii < Global.l_players.Count; ii++)
      {
        if (Global.l_players[ii].i_ID == myID)
        {
          Global.l_players[ii].f_finishTime = af_finishTime;
          Global.l_players[ii].s_formattedFinishTime = Global.TimeFromValueMinSec(af_finishTime);

          Global.o_results.AddEntry(Global.l_players[ii]);
        }
      }
    }
  }

  [RPC]
  public void EventBucketAttached(int ai_bucketPhotonViewID)
  {
    if (IsLocalAI) photonView.RPC("EventBucketAttached", PhotonTargets.Others, ai_bucketPhotonViewID);
    else GameNetworkMgr.instance.DoBucketAttachedCall(ai_bucketPhotonViewID, o_playerSetup.powerupCollector);
  }

  /// <summary>
  /// The owner applies the slowdown and its particle for crystalTime. A remote copy instead sends
  /// EventSlowedByCrystal to the other clients, so the owning client applies it.
  /// </summary>
  public void SlowedByCrystal()
  {
    if (IsLocalAI)
    {
      o_playerSetup.chrControl.CrystalEffect();
      o_playerSetup.puParticle.AddNewParticle((int)PowerupType.Crystal, o_playerSetup.chrControl.crystalTime);
    }
    else
    {
      photonView.RPC("EventSlowedByCrystal", PhotonTargets.Others);
    }
  }

  /// <summary>
  /// Acts only on the owner, so every other client ignores this broadcast.
  /// </summary>
  [RPC]
  public void EventSlowedByCrystal()
  {
    if (IsLocalAI)
    {
      o_playerSetup.chrControl.CrystalEffect();
      o_playerSetup.puParticle.AddNewParticle((int)PowerupType.Crystal, o_playerSetup.chrControl.crystalTime);
    }
  }

  [RPC]
  public void EventCreatePUParticle(int ai_type, float af_time)
  {
    if (IsLocalAI)
    {
      photonView.RPC("EventCreatePUParticle", PhotonTargets.Others, ai_type, af_time);
    }
    else
    {
      o_playerSetup.puParticle.AddNewParticle(ai_type, af_time);
    }
  }

  #region enable/disable
  void OnEnable()
  {
    GameNetworkMgr.onRoomLeft += onRoomLeft;
  }

  /// <summary>
  /// GameNetworkMgr.LeaveRoom raises this before leaving, so the network destroy runs while the
  /// client is still in the room.
  /// </summary>
  void onRoomLeft()
  {
    PhotonNetwork.Destroy(gameObject);
  }

  void OnDisable()
  {
    GameNetworkMgr.onRoomLeft -= onRoomLeft;

    // Removes the locally spawned prefab made in Start.
    if (tr_followedObject != null) Destroy(tr_followedObject.gameObject);
  }
  #endregion
}
