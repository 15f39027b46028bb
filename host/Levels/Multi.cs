/*
 * Builds the multiplayer race scene and its networked prefabs out of code-created Unity objects.
 * MultiPrefabs registers the player, AI and dropped-bucket network objects and the Racer in
 * Engine.Prefabs under "Multi/" keys, the same paths MultiRace2 later passes to Resources.Load for
 * GameNetworkMgr. MultiRace2 makes the shared camera, music, route and analytics objects, then a
 * lobby root and a game root, and hands both roots to EnableScript. MultiMenu fills the NGUI
 * panels and ties each button, input and toggle to a handler on the MultiMenu component, named by
 * a string through EventDelegate. Panel, Label, Button and TextInput are the builders it uses for
 * this.
 */
using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		/// <summary>The prefabs that Photon instantiates from Resources/Multi.</summary>
		static void MultiPrefabs()
		{
			NetworkPrefab<PlayerNetwork>("PlayerNetwork");
			NetworkPrefab<AINetwork>("AINetwork");
			// NetworkPrefab returns the registered asset itself, so this trigger collider ends up
			// on the object stored under Multi/DroppedBucket.
			GameObject bucket = NetworkPrefab<DroppedBucket>("DroppedBucket");
			bucket.AddComponent<BoxCollider>().isTrigger = true;
			// Unlike the three entries above, the racer gets no PhotonView here; it is stored
			// under its key as Racer builds it.
			Engine.Prefabs["Multi/Racer"] = Racer();
		}

		/// <summary>The multiplayer race: the NGUI menu, the lobby (mainMenu) or the room and race (game), one of which EnableScript keeps.</summary>
		static void MultiRace2()
		{
			Obj("UICamera").AddComponent<UICamera>();
			MultiMenu();

			GameObject music = Obj("MultiMusicPlayer");
			MultiMusicPlayer player = music.AddComponent<MultiMusicPlayer>();
			player.as_lobby = Audio(Obj("LobbyMusic", music), "LobbyMusic", false);
			player.as_ingame = Audio(Obj("IngameMusic", music), "IngameMusic", false);
			// Both sources loop, so lobby and in-game music repeat for as long as they play.
			player.as_lobby.loop = player.as_ingame.loop = true;
			player.f_maxVolume = 1f;

			Obj("Options").AddComponent<Options>();

			RouteSelector routes = Obj("RouteSelector").AddComponent<RouteSelector>();
			// Route1 is a circle of radius 80 with 16 checkpoints. Route2 is an ellipse, 80 along
			// x and 130 along z, with 20 checkpoints. Their order in this array is the order of
			// go_routes.
			routes.go_routes = new[] { Route("Route1", routes.gameObject, 80, 80, 16), Route("Route2", routes.gameObject, 80, 130, 20) };
			routes.go_minimapCamera = Obj("MinimapCamera", null, false);
			routes.go_minimapCamera.AddComponent<Camera>();
			GAMulti analytics = Obj("GAMulti").AddComponent<GAMulti>();
			// The two tracker transforms are children of the GAMulti object.
			analytics.tr_trackers = new[] { Obj("Tracker1", analytics.gameObject).transform, Obj("Tracker2", analytics.gameObject).transform };

			GameObject camera = Obj("RaceCamera");
			camera.AddComponent<Camera>();
			camera.AddComponent<SepiaToneEffect>();
			camera.AddComponent<cameraSepia>();
			camera.AddComponent<SmoothFollowMulti>();

			GameObject mainMenu = Obj("mainMenu", null, false);
			Obj("Login", mainMenu).AddComponent<Login>();

			GameObject game = Obj("game", null, false);
			GameObject manager = Obj("GameNetworkMgr", game);
			// A fixed viewID, instead of one allocated at runtime, gives the manager's PhotonView
			// the same id in every client's copy of this scene.
			manager.AddComponent<PhotonView>().viewID = 1;
			GameNetworkMgr networkMgr = manager.AddComponent<GameNetworkMgr>();
			// The load must find a GameObject at this path. A failed load casts to null, and the
			// .transform access then throws NullReferenceException.
			networkMgr.playerNetworkPrefab = ((GameObject)Resources.Load("Multi/PlayerNetwork")).transform;
			networkMgr.playerPrefab = (GameObject)Resources.Load("Multi/Racer");
			GameObject slots = Obj("StartPositions", game);
			// The eight slot positions below are local offsets from this point at x = -80.
			slots.transform.position = new Vector3(-80, 0, 0);
			for (int i = 0; i < 8; i++)
			{
				GameObject slot = Obj("Startpos" + (i + 1), slots);
				// x is -3 for even i and +3 for odd i. z is 9 plus 4 per pair, using integer
				// division: Startpos1 and 2 sit at z 9, 3 and 4 at 13, 5 and 6 at 17, 7 and 8 at
				// 21. The result is two columns 6 apart and four rows 4 apart.
				slot.transform.localPosition = new Vector3(i % 2 * 6f - 3f, 0f, 9f + i / 2 * 4f);
				slot.AddComponent<Helper_Startpos>();
			}
			// StartPositions is added after all eight Startpos children exist.
			slots.AddComponent<StartPositions>();

			EnableScript enable = Obj("EnableScript").AddComponent<EnableScript>();
			enable.game = game;
			enable.mainMenu = mainMenu;
		}

		/// <summary>The menu's panels, named by their UIPanelManager ids, with their widgets and the handlers they call.</summary>
		static void MultiMenu()
		{
			GameObject root = Obj("MultiMenu");
			MultiMenu menu = root.AddComponent<MultiMenu>();
			root.AddComponent<UIPanelManager>();

			GameObject lobby = Panel("00_Lobby", root);
			menu.o_playerName = TextInput("PlayerName", lobby, menu, "PlayerNameChanged");
			menu.o_roomName = TextInput("RoomName", lobby, menu, "RoomNameChanged");
			// Button puts its UILabel on the returned object, so this reads back the label whose
			// text the menu changes later. It starts empty.
			menu.o_routeSelect = Button("RouteSelect", lobby, menu, "BtnRoute", string.Empty).GetComponent<UILabel>();
			menu.o_playerNumberSelect = Button("PlayerNumberSelect", lobby, menu, "BtnPlayerNumber", string.Empty).GetComponent<UILabel>();
			GameObject fill = Obj("FillupAI", lobby);
			Label(fill, "fill up with AI");
			menu.o_fillupAI = fill.AddComponent<UIToggle>();
			// The toggle shares its object with the "fill up with AI" label. Each change calls
			// FillupAIChanged on the menu.
			menu.o_fillupAI.onChange.Add(new EventDelegate(menu, "FillupAIChanged"));
			Button("BtnCreate", lobby, menu, "BtnCreate", "Create room");
			menu.go_leaveBtn = Button("BtnLeave", lobby, menu, "BtnLeave", "Leave");
			menu.go_infoLine = Obj("InfoLine", lobby);
			Label(menu.go_infoLine, "No room available.");
			menu.go_joinLine = Obj("JoinLine", lobby);
			// The join line holds one RoomEntry, which has an empty RoomLabel and its own Join
			// button wired to BtnJoin.
			menu.go_roomEntry = Obj("RoomEntry", menu.go_joinLine, false);
			Label(Obj("RoomLabel", menu.go_roomEntry), string.Empty);
			Button("BtnJoin", menu.go_roomEntry, menu, "BtnJoin", "Join");

			GameObject room = Panel("01_Room", root);
			menu.go_playerEntry = Obj("PlayerEntry", Obj("Players", room), false);
			Label(menu.go_playerEntry, string.Empty);
			Label(Obj("StartCaption", room), "The race starts in");
			menu.o_startCountdown = Label(Obj("StartCountdown", room), string.Empty);
			Button("BtnReady", room, menu, "BtnReady", "Ready");
			// This Leave button and the results panel's Lobby button both call the same BtnLobby
			// handler.
			Button("BtnLeaveRoom", room, menu, "BtnLobby", "Leave");

			menu.o_countdown = Label(Obj("Countdown", Panel("02_Starting", root)), string.Empty);
			GameObject hud = Panel("03_InGame", root);
			menu.o_currLapTime = Label(Obj("LapTime", hud), string.Empty);
			menu.o_speedoMeter = Obj("SpeedoMeter", hud).AddComponent<UISprite>();
			Label(Obj("PlaceCaption", hud), "Place");
			menu.o_myPosition = Label(Obj("Place", hud), string.Empty);
			menu.o_collectedPowerup = Label(Obj("Powerup", hud), string.Empty);
			menu.o_powerupEffect = Label(Obj("PowerupEffect", hud), string.Empty);
			menu.go_powerupEffectBg01 = Obj("PowerupEffectBg01", hud).AddComponent<UISprite>();
			menu.go_powerupEffectBg02 = Obj("PowerupEffectBg02", hud).AddComponent<UISprite>();
			// A fillAmount of 0 makes both power-up effect backgrounds start with nothing drawn.
			menu.go_powerupEffectBg01.fillAmount = menu.go_powerupEffectBg02.fillAmount = 0f;
			GameObject results = Panel("04_Results", root);
			menu.go_resultEntry = Obj("ResultEntry", Obj("Results", results), false);
			Label(menu.go_resultEntry, string.Empty);
			menu.o_finishTimeout = Label(Obj("FinishTimeout", results), string.Empty);
			Button("BtnLobby", results, menu, "BtnLobby", "Lobby");

			GameObject message = Panel("05_Message", root);
			menu.o_message = Label(Obj("Message", message), string.Empty);
			Button("BtnMessageOK", message, menu, "BtnMessageOK", "OK");

			// NetMessage sits directly under the menu root, outside every panel.
			menu.o_netMessage = Label(Obj("NetMessage", root), string.Empty);
		}

		static GameObject Panel(string name, GameObject root)
		{
			GameObject go = Obj(name, root);
			go.AddComponent<UIPanel>();
			go.AddComponent<MenuPanel>();
			return go;
		}

		static UILabel Label(GameObject go, string text)
		{
			UILabel label = go.AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		/// <summary>
		/// The caption label and the UIButton share one object. The handler is a method name
		/// string, so the compiler cannot catch a misspelled or renamed handler.
		/// </summary>
		static GameObject Button(string name, GameObject parent, MonoBehaviour target, string handler, string text)
		{
			GameObject go = Obj(name, parent);
			Label(go, text);
			go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, handler));
			return go;
		}

		/// <summary>
		/// Unlike Button, this adds no label. Each change of the text calls the named handler on
		/// target.
		/// </summary>
		static UIInput TextInput(string name, GameObject parent, MonoBehaviour target, string handler)
		{
			UIInput input = Obj(name, parent).AddComponent<UIInput>();
			input.onChange.Add(new EventDelegate(target, handler));
			return input;
		}
	}
}
