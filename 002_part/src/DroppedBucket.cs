/*
 * Networked bucket lying on the track, given a random yaw when enabled and renamed after one
 * second. While enabled it listens to GameNetworkMgr: a bucket-attach event naming its view ID
 * hands its transform to the collector, and leaving the room destroys it. Only the owning client
 * destroys it on the network, so others ask the owner by RPC.
 */
using UnityEngine;

public class DroppedBucket : Photon.MonoBehaviour
{
	private void OnEnable()
	{
		GameNetworkMgr.onBucketAttached += new GameNetworkMgr.BucketAttachDelegate(onBucketAttached);
		GameNetworkMgr.onRoomLeft += new GameNetworkMgr.SimpleDelegate(onRoomLeft);
		Invoke("Rename", 1f);
		transform.localEulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);		
	}
	
	private void Rename()
	{
		name = "DroppedBucket";
	}
	
	public void DestroyBucket()
	{
		if(photonView.isMine)
		{
			PhotonNetwork.Destroy(photonView);
		}
		else
		{
			photonView.RPC("DestroyBucketAtOthers", PhotonTargets.Others);
		}
	}

	[RPC]
	private void DestroyBucketAtOthers()
	{
		if(photonView.isMine)
		{
			PhotonNetwork.Destroy(photonView);
		}
	}
	
	private void onBucketAttached(int ai_viewID, PowerUpCollector ao_puCollector)
	{
		if(ai_viewID == photonView.viewID)
		{
			ao_puCollector.AttachBucket(transform);
		}
	}
	
	private void onRoomLeft()
	{
		PhotonNetwork.Destroy(gameObject);
	}
	
	private void OnDisable()
	{
		GameNetworkMgr.onBucketAttached -= new GameNetworkMgr.BucketAttachDelegate(onBucketAttached);
		GameNetworkMgr.onRoomLeft -= new GameNetworkMgr.SimpleDelegate(onRoomLeft);
	}

}
