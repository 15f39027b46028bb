/*
 * Drives the race's NGUI menu through a UIPanelManager, with one panel per MultiMenuState value.
 * ChangeGUI records the state, clears the list lines and brings in the panel with that id. Update
 * then rebuilds the visible list each frame from the Photon room list, the room's players or the
 * race results. The lobby and room buttons forward to Login and GameNetworkMgr, and other scripts
 * set the countdown, HUD and message labels through the public methods.
 */
using System.Collections.Generic;
using UnityEngine;

// the race's menu: the lobby, the room, the start, the race's HUD, the results and the messages, one NGUI panel each
public class MultiMenu : MonoBehaviour
{
	internal static MultiMenu Instance;

	/// <summary>
	/// These are the bounds of the max-players choice that BtnPlayerNumber cycles through.
	/// </summary>
	private const int i_minPlayers = 2;
	private const int i_maxPlayers = 8;

	// lobby
	public UIInput o_roomName;
	public UIInput o_playerName;
	public UILabel o_routeSelect;
	public UILabel o_playerNumberSelect;
	public UIToggle o_fillupAI;
	public GameObject go_leaveBtn;
	public GameObject go_infoLine;
	public GameObject go_joinLine;
	public GameObject go_roomEntry;

	// room
	public GameObject go_playerEntry;
	public UILabel o_startCountdown;

	public UILabel o_countdown;

	// race
	public UILabel o_currLapTime;
	public UISprite o_speedoMeter;
	public UILabel o_myPosition;
	public UILabel o_collectedPowerup;
	public UILabel o_powerupEffect;
	public UISprite go_powerupEffectBg01;
	public UISprite go_powerupEffectBg02;

	// results
	public GameObject go_resultEntry;
	public UILabel o_finishTimeout;

	public UILabel o_netMessage;
	public UILabel o_message;

	private UIPanelManager o_panelManager;
	private MultiMenuState en_menuState = MultiMenuState.None;
	private NetMessageState en_netMessageState = NetMessageState.None;
	/// <summary>
	/// These list lines are shared by the rooms, players and results views. ChangeGUI empties the
	/// list, so lines from one view never carry over to another.
	/// </summary>
	private List<GameObject> l_entries = new List<GameObject>();

	public MultiMenuState CurrentMenuState
	{
		get { return en_menuState; }
	}

	public NetMessageState CurrNetMessageState
	{
		get { return en_netMessageState; }
	}

	void Awake()
	{
		Instance = this;
		o_panelManager = GetComponent<UIPanelManager>();
	}

	void Update()
	{
		if (en_menuState == MultiMenuState.Lobby)
		{
			ShowRooms();
		}
		else if (en_menuState == MultiMenuState.Room)
		{
			ShowPlayers();
		}
		else if (en_menuState == MultiMenuState.Results)
		{
			ShowResults();
		}
	}

	public void ChangeGUI(MultiMenuState aen_state)
	{
		en_menuState = aen_state;
		// With a count of zero no template is needed, so null only removes lines.
		ShowEntries(null, 0);
		// The enum values are the panel ids, so Lobby brings in panel 0.
		o_panelManager.BringIn((int)aen_state);
	}

	public void SetNetMessage(string as_text, NetMessageState aen_state)
	{
		en_netMessageState = aen_state;
		o_netMessage.text = as_text;
	}

	public void SetMessageText(string as_text)
	{
		o_message.text = as_text;
		ChangeGUI(MultiMenuState.Message);
	}

	public void NoRoomAvailable()
	{
		go_infoLine.SetActive(true);
		go_joinLine.SetActive(false);
	}

	public void CountdownValue(float af_secsLeft)
	{
		// Rounds up, so 2.3 seconds left shows 3, and the display reaches 0 only when no time
		// remains.
		o_countdown.text = Mathf.CeilToInt(af_secsLeft).ToString();
	}

	public void SetStartCountdown(int ai_secsLeft)
	{
		o_startCountdown.text = ai_secsLeft.ToString();
	}

	public void SetFinishTimeoutLabel(int ai_secsLeft)
	{
		o_finishTimeout.text = ai_secsLeft.ToString();
	}

	// a line of the template's copies for each room or player
	void ShowEntries(GameObject ago_template, int ai_count)
	{
		// Copies go under the template's parent and are activated. Surplus lines are destroyed
		// from the end, so the list always matches the count.
		while (l_entries.Count < ai_count)
		{
			GameObject go = (GameObject)Instantiate(ago_template);
			go.transform.parent = ago_template.transform.parent;
			go.SetActive(true);
			l_entries.Add(go);
		}
		while (l_entries.Count > ai_count)
		{
			Destroy(l_entries[l_entries.Count - 1]);
			l_entries.RemoveAt(l_entries.Count - 1);
		}
	}

	void ShowRooms()
	{
		RoomInfo[] rooms = PhotonNetwork.GetRoomList();
		// With no rooms, the join line and the lines last shown stay as they were.
		if (rooms.Length == 0) return;

		go_joinLine.SetActive(true);
		ShowEntries(go_roomEntry, rooms.Length);
		for (int ii = 0; ii < rooms.Length; ii++)
		{
			// Naming the line after the room lets BtnJoin find the room from the pressed button's
			// parent.
			l_entries[ii].name = rooms[ii].name;
			// The stored route is 0-based and is shown 1-based.
			l_entries[ii].GetComponentsInChildren<UILabel>(true)[0].text = rooms[ii].name + "  route " + ((int)rooms[ii].customProperties["route"] + 1) + "  " + rooms[ii].playerCount + "/" + rooms[ii].maxPlayers;
		}
	}

	void ShowPlayers()
	{
		PhotonPlayer[] players = PhotonNetwork.playerList;
		ShowEntries(go_playerEntry, players.Length);
		for (int ii = 0; ii < players.Length; ii++)
		{
			l_entries[ii].GetComponentsInChildren<UILabel>(true)[0].text = players[ii].name + (GameNetworkMgr.instance.PlayerIsReady(players[ii]) ? "  ready" : string.Empty);
		}
	}

	void ShowResults()
	{
		ShowEntries(go_resultEntry, Global.o_results.l_list.Count);
		for (int ii = 0; ii < l_entries.Count; ii++)
		{
			SMCMulti_RaceResultEntry entry = Global.o_results.l_list[ii];
			l_entries[ii].GetComponentsInChildren<UILabel>(true)[0].text = entry.i_place + ". " + entry.s_name + "  " + entry.s_time;
		}
	}

	public void PowerupEffectStarted(PowerupType aen_type)
	{
		o_powerupEffect.text = aen_type.ToString();
	}

	public void PowerupEffectEnded()
	{
		o_powerupEffect.text = string.Empty;
		go_powerupEffectBg01.fillAmount = 0f;
		go_powerupEffectBg02.fillAmount = 0f;
	}

	// lobby: the widgets' handlers
	public void PlayerNameChanged()
	{
		PhotonNetwork.playerName = o_playerName.value;
		// Saved under "playerName" in PlayerPrefs, so the name persists between sessions.
		PlayerPrefs.SetString("playerName", o_playerName.value);
	}

	public void RoomNameChanged()
	{
		Login.Instance.RoomName = o_roomName.value;
	}

	public void BtnRoute()
	{
		// Wraps around: with three routes, index 2 goes back to 0.
		RouteSelector.instance.SelectedRoute = (RouteSelector.instance.SelectedRoute + 1) % RouteSelector.instance.go_routes.Length;
		o_routeSelect.text = "route " + (RouteSelector.instance.SelectedRoute + 1);
	}

	public void BtnPlayerNumber()
	{
		// Steps through 2, 3 ... 8 and then back to 2.
		Login.Instance.MaxPlayers = Login.Instance.MaxPlayers >= i_maxPlayers ? i_minPlayers : Login.Instance.MaxPlayers + 1;
		o_playerNumberSelect.text = "max players: " + Login.Instance.MaxPlayers;
	}

	public void FillupAIChanged()
	{
		Login.Instance.FillupWithAI = o_fillupAI.value;
	}

	public void BtnCreate()
	{
		Login.Instance.RoomSelected = true;
		Login.Instance.CreateRoom();
	}

	public void BtnJoin()
	{
		// The button sits on a room line, and that line carries the room's name.
		string s_room = UIButton.current.transform.parent.name;
		foreach (RoomInfo room in PhotonNetwork.GetRoomList())
		{
			if (room.name == s_room)
			{
				Login.Instance.RoomSelected = true;
				Login.Instance.JoinRoom(room);
			}
		}
	}

	public void BtnLeave()
	{
		Login.Instance.LeaveLobby();
	}

	public void BtnMessageOK()
	{
		// Clears the selection so the lobby can be used again after a message.
		Login.Instance.RoomSelected = false;
		ChangeGUI(MultiMenuState.Lobby);
	}

	// room and results
	public void BtnReady()
	{
		GameNetworkMgr.instance.PlayerReadyPressed();
	}

	public void BtnLobby()
	{
		GameNetworkMgr.instance.LeaveRoom();
	}
}
