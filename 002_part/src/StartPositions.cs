/*
 * Maps each racer index to a start slot below this object. The master shuffles the order and sends
 * it as comma-separated text through GameNetworkMgr. The other clients apply it with SetOrder, and
 * GetMyStartposTransform looks up a racer's slot through that order.
 */
using System;
using UnityEngine;

// the start slots, marked by Helper_Startpos; the master shuffles them and sends the order to the others
public class StartPositions : MonoBehaviour
{
	internal static StartPositions instance;

	private Helper_Startpos[] a_slots;
	private int[] i_order;

	void Awake()
	{
		instance = this;
		a_slots = GetComponentsInChildren<Helper_Startpos>();
		i_order = new int[a_slots.Length];
		// Until an order arrives, index n uses slot n.
		for (int ii = 0; ii < i_order.Length; ii++) i_order[ii] = ii;
	}

	public void SendRandompos()
	{
		// A Fisher-Yates shuffle, so every slot order is equally likely.
		for (int ii = i_order.Length - 1; ii > 0; ii--)
		{
			int jj = UnityEngine.Random.Range(0, ii + 1);
			int aux = i_order[ii];
			i_order[ii] = i_order[jj];
			i_order[jj] = aux;
		}
		// Three slots might go out as "2,0,1".
		GameNetworkMgr.instance.StartPositionOrder(string.Join(",", Array.ConvertAll(i_order, ii => ii.ToString())));
	}

	public void SetOrder(string as_order)
	{
		i_order = Array.ConvertAll(as_order.Split(','), int.Parse);
	}

	public Transform GetMyStartposTransform(int ai_index)
	{
		return a_slots[i_order[ai_index]].transform;
	}
}
