/*
 * Sets up a networked player character by ownership. The owning client gets the camera target and
 * the player-only scripts and objects, while other clients get the remote-only set and a kinematic
 * rigidbody. The owner streams position, rotation and race progress. Other clients store these
 * values, snap to them on the first update, ease toward them each frame and draw the owner's name
 * above the character.
 */
using UnityEngine;

public class ChrNetwork : Photon.MonoBehaviour
{
  public Transform cameraTarget;
  public MonoBehaviour[] playerScripts;
  public GameObject[] playerObjects;
  public MonoBehaviour[] remoteScripts;
  public GameObject[] remoteObjects;
  SmoothFollowMulti cam;

  Competitior competitor;

  private bool firstSync = true;

  // Values that will be synchronized over network.
  private Vector3 correctPlayerPos = Vector3.zero; // We lerp towards this
  private Quaternion correctPlayerRot = Quaternion.identity; // We lerp towards this

  void Awake()
  {
    cam = FindObjectOfType(typeof(SmoothFollowMulti)) as SmoothFollowMulti;

    if (photonView.isMine)
    {
      if (cam)
      {
        cam.target = cameraTarget;
      }
    }
    else
    {
      // Remote copies are positioned by the interpolation in Update, so physics must not move
      // them.
      GetComponent<Rigidbody>().isKinematic= true;
    }

    foreach (MonoBehaviour script in playerScripts)
    {
      script.enabled = photonView.isMine;
    }

    foreach (GameObject obj in playerObjects)
    {
      obj.SetActive(photonView.isMine);
    }

    foreach (MonoBehaviour script in remoteScripts)
    {
      script.enabled = !photonView.isMine;
    }

    foreach (GameObject obj in remoteObjects)
    {
      obj.SetActive(!photonView.isMine);
    }

    name = name + photonView.viewID;

    competitor = GetComponent<Competitior>();
  }

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
  {
    // The read order must match the write order. Progress travels times 100, so 0.75 is sent as
    // 75.
    if (stream.isWriting)
    {
      // We own this player: send the others our data
      stream.SendNext(transform.position);
      stream.SendNext(transform.rotation);
      stream.SendNext(competitor.RaceProgress()*100f);
    }
    else
    {
      //Network player, receive data
      correctPlayerPos = (Vector3)stream.ReceiveNext();
      correctPlayerRot = (Quaternion)stream.ReceiveNext();
      competitor.f_raceProgress = (float)stream.ReceiveNext()/100f;

      if (firstSync)
      {
        // We do not want to put in the lerping for the first sync
        transform.position = correctPlayerPos;
        transform.rotation = correctPlayerRot;

        firstSync = false;
      }
    }
  }

  void Update()
  {

    if (!photonView.isMine) 
    {
      // Set position and rotation
      transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 5);
      transform.rotation = Quaternion.Lerp(transform.rotation, correctPlayerRot, Time.deltaTime * 5);
    }
  }

  void OnGUI()
  {
    if (!photonView.isMine)
    {
      // Draw the Player ID
      Vector3 pos = Camera.main.WorldToScreenPoint(transform.position + Vector3.up * 1.5f);

      // Screen y grows upward while GUI y grows downward, hence Screen.height - pos.y. The box is
      // 100 wide and starts at pos.x - 50 to centre it on a point 1.5 units above the character.
      if (photonView.owner != null)
      {
        GUI.Box(new Rect(pos.x - 50, Screen.height - pos.y, 100, 20), photonView.owner.name);
      }
    }
  }
}
