/*
 * Trigger sensor on a horse that reacts to track markers only for the player it is bound to
 * through MyPlayerSetup. Tagged evade triggers speed the horse up, and AI jump triggers start the
 * jump state for an AI or the local player. An unbound sensor switches itself off the first time
 * it enters a trigger.
 */
using UnityEngine;

public class ObstacleSensor : MonoBehaviour 
{
	public PlayerSetup MyPlayerSetup
	{
		set
		{
			o_playerSetup = value;
			b_localPlayer = true;
		}
	}
	
	private bool b_localPlayer = false;
	private PlayerSetup o_playerSetup;
	private float f_myAngle;
	private float f_otherAngle;
	
	private void OnTriggerEnter(Collider other)
	{
		if(!b_localPlayer)
		{
			gameObject.SetActive(false);
			return;
		}
		
		if(other.tag == "ObstacleEvade")
		{
			o_playerSetup.chrControl.SpeedupHorse();
		}
		else if(other.tag == "AIjumpTrigger")
		{
			if(o_playerSetup.isAIplayer)
			{
				o_playerSetup.aiNetwork.horseAnim.SetState(HorseAnimState.Jump);
			}
			else
			{
				if(o_playerSetup.playerNetwork.IsLocalPlayer)
				{
					o_playerSetup.playerNetwork.horseAnim.SetState(HorseAnimState.Jump);
				}
			}
		}
	}
}
