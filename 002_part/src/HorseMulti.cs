/*
 * Picks which of five horse types a local player or AI rides, sends that choice over the network,
 * and builds the horse from it. Setup sets clip wrap modes, adds the wing animation events on
 * Pegasus clips, then starts SetHorseMaterial. After a short wait, that coroutine keeps only the
 * body meshes of the chosen type, loads the mane and tail material, tints the body with a colour
 * picked by the network ID, and tells child components which prefab letter to use. Animation
 * events on Pegasus clips call the wing handlers, which broadcast the wing state to children.
 */
using UnityEngine;
using System.Collections;

public class HorseMulti : MonoBehaviour
{
	private GameObject go_mesh;
	private Transform t_neck;
	private string s_superhorse;
	// the clip that has the wing events: the horses share their clips, so the events go in once
	private static AnimationClip ac_wingEvents;
	
	internal PlayerNetwork myPlayerNetwork = null;
	internal AINetwork myAINetwork = null;
	
	internal PlayerSetup o_playerSetup;
	
	public Color[] c_unicornColors;
	public Color[] c_pegazusColors;
	public Color[] c_iceColors;
	public Color[] c_fireColors;
	public Color[] c_demonColors;
	
	
	public void Init()
	{
		// Only the local player chooses; other copies get their type through Setup when the
		// network event arrives.
		if(myPlayerNetwork.IsLocalPlayer)
		{
			if(!PlayerPrefs.HasKey("PlayerHorseType"))
			{
				// Int Random.Range excludes 6, so a player with no saved choice gets Superhorse01
				// to Superhorse05.
				int i_horse = Random.Range(1, 6);
				s_superhorse = "Superhorse0" + i_horse;
			}
			else
			{
				s_superhorse = PlayerPrefs.GetString("PlayerHorseType");
			}
			
			myPlayerNetwork.EventSetHorseType(s_superhorse);
			Setup(s_superhorse);
		}
	}

	public void InitAI()
	{
		if(PhotonNetwork.isMasterClient)
		{
			// AI types are handed out in turn on the master client from a shared counter, starting
			// at a random type: a start of 4 gives AIs 04, 05, 01, 02, and so on.
			if(Global.i_aiHorseType == -1)
			{
				Global.i_aiHorseType = Random.Range(1, 6);
			}
			
			s_superhorse = "Superhorse0" + Global.i_aiHorseType;

			Global.i_aiHorseType++;
			if(Global.i_aiHorseType > 5)
			{
				Global.i_aiHorseType = 1;
			}
			
			myAINetwork.EventSetHorseType(s_superhorse);
			Setup(s_superhorse);
		}
	}
	
	public void Setup(string as_type)
	{	
		s_superhorse = as_type;
	
		go_mesh = transform.FindChild("HorseMesh").gameObject;
		
		animation.wrapMode = WrapMode.Loop;
		// All clips loop except the three jumps, which play once.
		animation["Jump1"].wrapMode = WrapMode.Once;
		animation["Jump2"].wrapMode = WrapMode.Once;
		animation["Jump3"].wrapMode = WrapMode.Once;
		
		// The events go on the shared clips, so any later Pegasus using the same Canter1 clip
		// skips this block.
		if(s_superhorse == "Superhorse02" && animation["Canter1"].clip != ac_wingEvents)
		{
			ac_wingEvents = animation["Canter1"].clip;
			AnimationEvent animationEvent = new AnimationEvent();
			animationEvent.time = 0.1f;
			animationEvent.functionName = "PegazusWingAnimationCanter";
			animationEvent.stringParameter = "Canter1";
			animation["Canter1"].clip.AddEvent(animationEvent);
			
			// One event object goes on all three jump clips, so each sends "Jump1".
			animationEvent = new AnimationEvent();
			animationEvent.time = 0.1f;
			animationEvent.functionName = "PegazusWingAnimationJump";
			animationEvent.stringParameter = "Jump1";
			animation["Jump1"].clip.AddEvent(animationEvent);
			animation["Jump2"].clip.AddEvent(animationEvent);
			animation["Jump3"].clip.AddEvent(animationEvent);
			
			animationEvent = new AnimationEvent();
			animationEvent.time = 0.1f;
			animationEvent.functionName = "PegazusWingAnimationWalk";
			animationEvent.stringParameter = "Walk1";
			animation["Walk1"].clip.AddEvent(animationEvent);
			animation["WalkFun1"].clip.AddEvent(animationEvent);
			animation["WalkFun2"].clip.AddEvent(animationEvent);
			
			animationEvent = new AnimationEvent();
			animationEvent.time = 0.1f;
			animationEvent.functionName = "PegazusWingAnimationIdle";
			animationEvent.stringParameter = "Idle";
			animation["Amble1"].clip.AddEvent(animationEvent);
			animation["AmbleBad1"].clip.AddEvent(animationEvent);
			animation["Gallop1"].clip.AddEvent(animationEvent);
			animation["Idle1"].clip.AddEvent(animationEvent);
			animation["Idle2"].clip.AddEvent(animationEvent);
			animation["Idle3"].clip.AddEvent(animationEvent);
			animation["Idle4"].clip.AddEvent(animationEvent);
			animation["IdleDrink1"].clip.AddEvent(animationEvent);
			animation["IdleEat1"].clip.AddEvent(animationEvent);
			animation["IdleSick1"].clip.AddEvent(animationEvent);
			animation["Kick1"].clip.AddEvent(animationEvent);
			animation["Pull1"].clip.AddEvent(animationEvent);
			animation["PullBad1"].clip.AddEvent(animationEvent);
			animation["PullBadIdle1"].clip.AddEvent(animationEvent);
			animation["PullUp1"].clip.AddEvent(animationEvent);
			animation["Trot1"].clip.AddEvent(animationEvent);
		}
		
		if(myPlayerNetwork != null)
		{
			// IDs count from 1, so myID 1 reads index 0 of the colour array for the chosen type.
			StartCoroutine(SetHorseMaterial(myPlayerNetwork.myID - 1));
		}
		else if(myAINetwork != null)
		{		
			StartCoroutine(SetHorseMaterial(myAINetwork.myID - 1));
		}

	}
	
	private void PegazusWingAnimationCanter()
	{
		gameObject.BroadcastMessage("SetPegazusWingAnimation", "Canter1", SendMessageOptions.DontRequireReceiver);
	}
	
	private void PegazusWingAnimationJump()
	{
		gameObject.BroadcastMessage("SetPegazusWingAnimation", "Jump1", SendMessageOptions.DontRequireReceiver);
	}
	
	private void PegazusWingAnimationWalk()
	{
		gameObject.BroadcastMessage("SetPegazusWingAnimation", "Walk1", SendMessageOptions.DontRequireReceiver);
	}
	
	private void PegazusWingAnimationIdle()
	{
		// Int range 1 to 3, giving Idle1, Idle2 or Idle3.
		string s_anim = "Idle" + Random.Range(1, 4);
		gameObject.BroadcastMessage("SetPegazusWingAnimation", s_anim, SendMessageOptions.DontRequireReceiver);
	}

	
	private IEnumerator SetHorseMaterial(int ai_myID)
	{
		Color c_myColor = Color.black;
		// The mesh children are changed only after this delay.
		yield return new WaitForSeconds(0.25f);
		
		string s_horseMeshName;
		string s_maneTailMaterialName;
		string s_prefabID;
		
		switch(s_superhorse)
		{
			// Any unknown type string falls through to the unicorn setup.
			default:
			case "Superhorse01": //unicorn
				s_horseMeshName = "SuperHorse_Unicornis";
				s_maneTailMaterialName = "SH05_Unicornis_Fur_mat";
				s_prefabID = "F";
				c_myColor = c_unicornColors[ai_myID];
				break;
			
			case "Superhorse02": //pegazus
				s_horseMeshName = "SuperHorse_Pegazus";
				s_maneTailMaterialName = "SH04_Pegazus_Fur_mat";
				s_prefabID = "E";
				c_myColor = c_pegazusColors[ai_myID];
				break;
				
			case "Superhorse03": //ice
				s_horseMeshName = "SuperHorse_IceSteed";
				s_maneTailMaterialName = "SH03_Ice_Fur_mat";
				s_prefabID = "D";
				c_myColor = c_iceColors[ai_myID];
				break;
				
			case "Superhorse04": //fire
				s_horseMeshName = "SuperHorse_FireSteed";
				s_maneTailMaterialName = "SH02_Fire_Fur_mat";
				s_prefabID = "C";
				c_myColor = c_fireColors[ai_myID];
				break;
				
			case "Superhorse05": //demon
				s_horseMeshName = "SuperHorse_DemonSteed";
				s_maneTailMaterialName = "SH01_Demon_Fur_mat";
				s_prefabID = "B";
				c_myColor = c_demonColors[ai_myID];
				break;
		}
		
		foreach(Transform child in go_mesh.transform)
		{
			if(child.name == "SuperHorse_Mane")
			{
				child.renderer.material = (Material)Resources.Load("Horses/" + s_maneTailMaterialName);
			}
			else if(child.name == "SuperHorse_Tail")
			{
				child.renderer.material = (Material)Resources.Load("Horses/" + s_maneTailMaterialName);
			}
			else if(!child.name.StartsWith(s_horseMeshName))
			{
				Destroy(child.gameObject);
			}
			else if(child.name.StartsWith(s_horseMeshName))
			{
				child.renderer.material.SetColor("_Color", c_myColor);
				// Alpha is forced to 1 only for the name label, after the body material has taken
				// the colour as it was in the array.
				c_myColor.a = 1f;
				o_playerSetup.playerName.SetColor(c_myColor);
			}
		}
		
		// Child components get the prefab letter of the chosen type, and none of them has to
		// receive it.
		gameObject.BroadcastMessage("InitPrefab", s_prefabID, SendMessageOptions.DontRequireReceiver);
	}
	
	
	
	private void KickSound()
	{
	}
	
	private void IdleSound()
	{
	}
}
