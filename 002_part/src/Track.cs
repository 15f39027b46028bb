using UnityEngine;

// a route's track: its laps and its checkpoints, the finish line first, each with its place along the track
public class Track : MonoBehaviour
{
	internal static Track Instance;

	public int laps = 2;

	internal float length;
	internal Checkpoint[] checkpoints;

	void Awake()
	{
		Checkpoint start = null;
		foreach (Checkpoint cp in GetComponentsInChildren<Checkpoint>())
		{
			if (cp.isFinishLine) start = cp;
		}

		System.Collections.Generic.List<Checkpoint> l_chain = new System.Collections.Generic.List<Checkpoint>();
		length = 0f;
		Checkpoint curr = start;
		do
		{
			Vector3 v_toNext = curr.next.transform.position - curr.transform.position;
			curr.position = length;
			curr.length = v_toNext.magnitude;
			curr.direction = v_toNext.normalized;
			length += curr.length;
			l_chain.Add(curr);
			curr = curr.next;
		} while (curr != start);
		checkpoints = l_chain.ToArray();
	}

	void OnEnable()
	{
		Instance = this;
	}
}
