/*
 * Sends the local racer's race figures as design events for the chosen route, named with its
 * 1-based number. The figures are the position, the number of position changes and the finish
 * time, each recorded at the current tracker's position.
 */
using UnityEngine;

// the race's figures for the analytics, sent at the results
public class GAHandler : MonoBehaviour
{
	internal static GAHandler Instance;

	void Awake()
	{
		Instance = this;
	}

	public void SendRaceParams()
	{
		string s_route = "Route" + (RouteSelector.instance.SelectedRoute + 1);
		Vector3 v_tracker = GAMulti.Instance.GetCurrentTracker().position;
		PlayerSetup o_player = Global.o_localPlayerSetup;

		GA.API.Design.NewEvent("Race:" + s_route + ":Position", o_player.playerHUD.MyPosition, v_tracker);
		GA.API.Design.NewEvent("Race:" + s_route + ":PositionChanges", o_player.playerHUD.PositionChanges, v_tracker);
		// Only the racer whose ID matches the local player's ID supplies the finish time.
		foreach (SELLEZOMulti_Player racer in Global.l_players)
		{
			if (racer.i_ID == o_player.i_myID)
			{
				GA.API.Design.NewEvent("Race:" + s_route + ":FinishTime", racer.f_finishTime, v_tracker);
			}
		}
	}
}
