/*
 * Lets a racer hold one power-up and use it. Touching a "PowerUp" pick-up while holding nothing
 * picks a random type. Touching a free dropped bucket hangs it on the horse, slows the horse and
 * reports it to the network. UsePowerup applies the held type through ChrController, starts the
 * HUD timer and particle for timed effects, then empties the slot.
 */
using UnityEngine;

// the racer's power-up: one is taken from a pick-up on the track and used with Ctrl (or two fingers)
public class PowerUpCollector : MonoBehaviour
{
	public float f_herbTime = 1f;

	private PlayerSetup o_playerSetup;
	private PowerupType en_collected = PowerupType.None;
	private Transform tr_bucket;

	public bool HasCollectedPowerup
	{
		get { return en_collected != PowerupType.None; }
	}

	void Start()
	{
		o_playerSetup = GetComponent<PlayerSetup>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (!enabled) return;

		if (other.name == "PowerUp" && !HasCollectedPowerup)
		{
			// The upper bound of Random.Range for ints is exclusive, so the +1 makes all six types
			// from Bucket (2) to Crystal (7) possible.
			en_collected = (PowerupType)Random.Range((int)PowerupType.Bucket, (int)PowerupType.Crystal + 1);
			ShowCollected();
		}
		else if (other.name == "DroppedBucket" && other.transform.parent == null)
		{
			// A bucket that already has a parent hangs on a horse, so only free buckets are taken.
			DroppedBucket bucket = other.GetComponent<DroppedBucket>();
			AttachBucket(other.transform);
			o_playerSetup.chrControl.BucketPickedUp();
			o_playerSetup.puParticle.AddNewParticle((int)PowerupType.Bucket, o_playerSetup.chrControl.bucketSlowTime);
			if (o_playerSetup.isAIplayer) o_playerSetup.aiNetwork.EventBucketAttached(bucket.photonView.viewID);
			else o_playerSetup.playerNetwork.EventBucketAttached(bucket.photonView.viewID);
		}
	}

	// the bucket hangs on the horse while it slows it, then goes
	public void AttachBucket(Transform atr_bucket)
	{
		tr_bucket = atr_bucket;
		tr_bucket.parent = transform;
		tr_bucket.localPosition = Vector3.up * 2f;
		// The bucket is removed after the same time the controller slows the horse.
		Invoke("RemoveBucket", o_playerSetup.chrControl.bucketSlowTime);
	}

	void RemoveBucket()
	{
		if (tr_bucket != null) tr_bucket.GetComponent<DroppedBucket>().DestroyBucket();
	}

	public void UsePowerup()
	{
		ChrController chr = o_playerSetup.chrControl;
		float f_time = 0f;

		switch (en_collected)
		{
			case PowerupType.None:
				return;
			case PowerupType.Bucket:
				PhotonNetwork.Instantiate("Multi/DroppedBucket", transform.position - transform.forward * 3f, transform.rotation, 0);
				break;
			case PowerupType.Herb:
				chr.HerbUsed();
				// The herb also clears the bucket and crystal timers on the HUD.
				o_playerSetup.playerHUD.RemovePUTimer(PowerupType.Bucket);
				o_playerSetup.playerHUD.RemovePUTimer(PowerupType.Crystal);
				f_time = f_herbTime;
				break;
			case PowerupType.Horseshoe:
				chr.HorseshoeSpeedup();
				f_time = chr.horseShoe01Time;
				break;
			case PowerupType.Immunity:
				chr.ImmuneStarted();
				f_time = chr.immuneTime;
				break;
			case PowerupType.SurfaceImmunity:
				chr.SlowingSurfaceImmuneStarted();
				f_time = chr.immuneToSlowingSurfaceTime;
				break;
			case PowerupType.Crystal:
				SlowRacerAhead();
				break;
		}

		// Bucket and crystal leave the time at zero, so they get no timer or particle.
		if (f_time > 0f)
		{
			o_playerSetup.playerHUD.SetPUTimer(en_collected, f_time);
			o_playerSetup.puParticle.AddNewParticle((int)en_collected, f_time);
		}
		en_collected = PowerupType.None;
		ShowCollected();
	}

	// the crystal slows the racer just ahead
	void SlowRacerAhead()
	{
		float f_myProgress = o_playerSetup.playerTimer.RaceProgress;
		Timer o_ahead = null;
		foreach (SELLEZOMulti_Player racer in Global.l_players)
		{
			float f_progress = racer.o_timer.RaceProgress;
			// Keeps the racer with the smallest progress that is still ahead. With own progress
			// 0.4 and others at 0.3, 0.5 and 0.7, the racer at 0.5 is slowed.
			if (racer.i_ID != o_playerSetup.i_myID && f_progress > f_myProgress && (o_ahead == null || f_progress < o_ahead.RaceProgress))
			{
				o_ahead = racer.o_timer;
			}
		}
		// With nobody ahead, as for the leader, the crystal does nothing.
		if (o_ahead == null) return;
		if (o_ahead.MyAINetwork != null) o_ahead.MyAINetwork.SlowedByCrystal();
		else o_ahead.MyPlayerNetwork.SlowedByCrystal();
	}

	void ShowCollected()
	{
		if (o_playerSetup.isLocalPlayer)
		{
			MultiMenu.Instance.o_collectedPowerup.text = en_collected == PowerupType.None ? string.Empty : en_collected.ToString();
		}
	}
}
