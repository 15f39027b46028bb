// Stand-in for PUN 1.x's PhotonNetwork over an in-process stand-in of Photon's server. The server holds one
// room: the one this player created. It stays listed in the lobby while it is open, also after the player has
// left it, until a new room replaces it; a closed room goes when its last player leaves. The local player is
// actor 1 and the master client of its room. RPCs to All are delivered here at once, to Others to nobody. The
// server's answers (connected, room created and joined, room left) wait in a queue that PhotonHandler works
// off each frame while isMessageQueueRunning is on, so they hold across a level reload.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PhotonNetwork
{
	const float ConnectSeconds = 1f;
	const int PlayerViewIds = 1000;

	static readonly Queue<Action> answers = new Queue<Action>();
	static RoomInfo serverRoom;
	static PhotonHandler handler;
	static int lastViewId;
	static string nameOfPlayer = string.Empty;

	public static ConnectionState connectionState = ConnectionState.Disconnected;
	public static PhotonLogLevel logLevel;
	public static bool isMessageQueueRunning = true;
	public static Room room { get; private set; }
	public static readonly PhotonPlayer player = new PhotonPlayer(true, 1, string.Empty);

	public static bool connected { get { return connectionState == ConnectionState.Connected; } }
	public static bool isMasterClient { get { return room != null; } }
	public static PhotonPlayer[] playerList { get { return room != null ? room.players.ToArray() : new[] { player }; } }

	public static string playerName
	{
		get { return nameOfPlayer; }
		set { nameOfPlayer = value; player.name = value; }
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (handler == null)
		{
			GameObject go = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(go);
			handler = go.AddComponent<PhotonHandler>();
		}
		connectionState = ConnectionState.Connecting;
		handler.Connect(ConnectSeconds);
		return true;
	}

	internal static void Connected()
	{
		connectionState = ConnectionState.Connected;
		PhotonHandler.Callback("OnConnectedToPhoton");
		PhotonHandler.Callback("OnReceivedRoomListUpdate");
	}

	internal static void Answer(Action answer) { answers.Enqueue(answer); }

	internal static void WorkOffAnswers()
	{
		while (isMessageQueueRunning && answers.Count > 0) answers.Dequeue()();
	}

	/// <summary>The open rooms of the lobby; none while in a room.</summary>
	public static RoomInfo[] GetRoomList()
	{
		return connected && room == null && serverRoom != null && serverRoom.open ? new[] { serverRoom } : new RoomInfo[0];
	}

	public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, ExitGames.Client.Photon.Hashtable customRoomProperties, string[] propsToListInLobby)
	{
		if (!connected || room != null) { Debug.LogError("CreateRoom failed: not connected to the lobby."); return false; }
		if (serverRoom != null && serverRoom.open && serverRoom.name == roomName)
		{
			Answer(() => PhotonHandler.Callback("OnPhotonCreateRoomFailed"));
			return true;
		}
		serverRoom = new Room { name = roomName, open = isOpen, maxPlayers = maxPlayers };
		foreach (KeyValuePair<object, object> p in customRoomProperties) serverRoom.customProperties[p.Key] = p.Value;
		Answer(() => { Enter(); PhotonHandler.Callback("OnCreatedRoom"); PhotonHandler.Callback("OnJoinedRoom"); });
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!connected || room != null) { Debug.LogError("JoinRoom failed: not connected to the lobby."); return false; }
		bool free = serverRoom != null && serverRoom.name == roomName && serverRoom.open && serverRoom.playerCount < serverRoom.maxPlayers;
		Answer(() => { if (free) { Enter(); PhotonHandler.Callback("OnJoinedRoom"); } else PhotonHandler.Callback("OnPhotonJoinRoomFailed"); });
		return true;
	}

	static void Enter()
	{
		room = (Room)serverRoom;
		room.players.Add(player);
		lastViewId = 0;
	}

	public static bool LeaveRoom()
	{
		if (room == null) return false;
		room.players.Remove(player);
		if (!room.open && room.playerCount == 0) serverRoom = null;
		room = null;
		Answer(() => { PhotonHandler.Callback("OnLeftRoom"); PhotonHandler.Callback("OnReceivedRoomListUpdate"); });
		return true;
	}

	/// <summary>The master closes a player's connection: the server takes the player out of the room.</summary>
	public static void CloseConnection(PhotonPlayer kickPlayer)
	{
		if (room != null && !kickPlayer.isLocal) room.players.Remove(kickPlayer);
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return Instantiate(prefabName, position, rotation, player, null);
	}

	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		return Instantiate(prefabName, position, rotation, null, data);
	}

	static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner, object[] data)
	{
		if (room == null) { Debug.LogError("PhotonNetwork.Instantiate " + prefabName + " needs a room."); return null; }
		GameObject prefab = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		PhotonView[] views = go.GetComponentsInChildren<PhotonView>();
		if (views.Length == 0) Debug.LogError("PhotonNetwork.Instantiate " + prefabName + " has no PhotonView.");
		foreach (PhotonView view in views)
		{
			lastViewId++;
			view.viewID = lastViewId + (owner != null ? owner.ID * PlayerViewIds : SceneViewIds());
			view.owner = owner;
			view.instantiationData = data;
		}
		PhotonMessageInfo info = new PhotonMessageInfo(owner ?? player, views.FirstOrDefault());
		foreach (UnityEngine.MonoBehaviour mb in go.GetComponentsInChildren<UnityEngine.MonoBehaviour>())
			Engine.Call(mb, "OnPhotonInstantiate", info, true);
		return go;
	}

	/// <summary>Scene objects instantiated at run time number after the views that the scene holds.</summary>
	static int SceneViewIds()
	{
		return PhotonView.All().Where(v => v.viewID < PlayerViewIds && v.instantiationData == null).Select(v => v.viewID).DefaultIfEmpty(0).Max();
	}

	public static void Destroy(GameObject go)
	{
		PhotonView view = go != null ? go.GetComponent<PhotonView>() : null;
		if (view == null) { Debug.LogError("PhotonNetwork.Destroy: no PhotonView."); return; }
		if (!view.isMine) { Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor masterClient taking over for owner who left: " + view); return; }
		UnityEngine.Object.Destroy(go);
	}

	public static void Destroy(PhotonView view)
	{
		Destroy(view != null ? view.gameObject : null);
	}
}

/// <summary>PUN's own object (PhotonMono): it finishes the connection, works off the server's answers and sends the observed scripts' state.</summary>
public class PhotonHandler : MonoBehaviour
{
	const float SerializeInterval = 0.1f;
	float connectAt = -1f, serializeAt;

	internal void Connect(float seconds) { connectAt = Time.time + seconds; }

	/// <summary>A Photon callback goes to every MonoBehaviour of the scene, as PUN sends it.</summary>
	internal static void Callback(string name)
	{
		Engine.SendAll(Engine.Objects.ToList(), name, null, false, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (connectAt >= 0f && Time.time >= connectAt)
		{
			connectAt = -1f;
			PhotonNetwork.Connected();
		}
		PhotonNetwork.WorkOffAnswers();
		if (!PhotonNetwork.isMessageQueueRunning || PhotonNetwork.room == null || Time.time < serializeAt) return;
		serializeAt = Time.time + SerializeInterval;
		foreach (PhotonView view in PhotonView.All())
			if (view.isMine && view.observed != null) view.Serialize();
	}
}
