// Stand-in for PUN 1.x's PhotonView: the network identity of a GameObject, its RPCs and its observed script.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
	public int viewID;
	public Component observed;
	public PhotonPlayer owner;
	public object[] instantiationData;

	/// <summary>The owner's copy, or a scene object's on the master client.</summary>
	public bool isMine { get { return owner != null ? owner.isLocal : PhotonNetwork.isMasterClient; } }

	internal static IEnumerable<PhotonView> All()
	{
		return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<PhotonView>().Where(v => !v.destroyed).ToList();
	}

	/// <summary>Calls the [RPC] method of this GameObject's scripts: here for All, nowhere for Others (no other client is in the room).</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
		PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, this);
		bool received = false;
		foreach (UnityEngine.MonoBehaviour mb in gameObject.GetComponents(typeof(UnityEngine.MonoBehaviour)))
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == methodName && m.IsDefined(typeof(RPC), true)))
			{
				ParameterInfo[] p = m.GetParameters();
				object[] args = p.Length == parameters.Length + 1 && p[p.Length - 1].ParameterType == typeof(PhotonMessageInfo) ? parameters.Concat(new object[] { info }).ToArray() : parameters;
				if (args.Length != p.Length) continue;
				received = true;
				try { m.Invoke(mb, args); }
				catch (TargetInvocationException ex) { Engine.LogException(ex.InnerException); }
			}
		if (!received) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [RPC](C#) or @RPC(JS) property!");
	}

	/// <summary>The owner's observed script writes its state for the others.</summary>
	internal void Serialize()
	{
		if (observed is UnityEngine.MonoBehaviour mb)
			mb.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(mb, new object[] { new PhotonStream(true), new PhotonMessageInfo(PhotonNetwork.player, this) });
	}

	public override string ToString() { return "View (0)" + viewID + " on " + gameObject.name; }
}
