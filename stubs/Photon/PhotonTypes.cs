// Stand-in for the types of Photon Unity Networking (PUN 1.x) that the race's scripts use: players, rooms,
// the property table, the serialization stream and the RPC message info. The server is in PhotonNetwork.cs.
using System.Collections.Generic;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	/// <summary>Photon's property table: a missing key reads as null.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object v; return TryGetValue(key, out v) ? v : null; }
			set { base[key] = value; }
		}
	}
}

namespace Photon
{
	/// <summary>PUN's MonoBehaviour: the PhotonView of its GameObject at hand.</summary>
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting, InitializingApplication }

public enum PhotonLogLevel { ErrorsOnly, Informational, Full }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

public class PhotonPlayer
{
	public int ID;
	public string name;
	public bool isLocal;
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

	public PhotonPlayer(bool local, int id, string playerName)
	{
		isLocal = local;
		ID = id;
		name = playerName;
	}

	public static PhotonPlayer Find(int id)
	{
		foreach (PhotonPlayer p in PhotonNetwork.playerList)
			if (p.ID == id) return p;
		return null;
	}

	public override string ToString() { return "'" + name + "' #" + ID; }
}

public class RoomInfo
{
	public string name;
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
	public bool open = true;
	public int maxPlayers;
	public int playerCount { get { return players.Count; } }
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
}

public class Room : RoomInfo
{
}

public class PhotonMessageInfo
{
	public PhotonPlayer sender;
	public PhotonView photonView;

	public PhotonMessageInfo(PhotonPlayer player, PhotonView view)
	{
		sender = player;
		photonView = view;
	}
}

/// <summary>The values an observed script writes for the others; the owner writes, the others read.</summary>
public class PhotonStream
{
	readonly List<object> data = new List<object>();
	int read;

	public bool isWriting { get; private set; }

	public PhotonStream(bool write) { isWriting = write; }

	public void SendNext(object value) { data.Add(value); }

	public object ReceiveNext() { return data[read++]; }

	internal object[] ToArray() { return data.ToArray(); }
}
