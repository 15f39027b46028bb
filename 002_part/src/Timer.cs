/*
 * Tracks one racer's laps by the checkpoints it passes. StartTimer places it on the first
 * checkpoint, and Update starts counting once the race state begins. Each trigger of the next
 * checkpoint advances it and picks the next AI waypoint. Only a Local-mode timer counts laps and
 * reports lap times and the finish through the racer's network; other timers get their progress
 * from outside.
 */
using UnityEngine;

// the racer's laps along the track's checkpoints: the lap times, the progress, the next AI waypoint, the finish
public class Timer : MonoBehaviour
{
	private TimerMode en_mode;
	private TimerState en_state = TimerState.Waiting;
	private bool b_isAIplayer;
	private PlayerNetwork o_myPlayerNetwork;
	private AINetwork o_myAINetwork;

	private Checkpoint o_currCheckpoint;
	private Transform tr_nextWaypoint;
	private int i_lap;
	private int i_checkpointID;
	private float f_lapTime;
	private float f_totalTime;
	private float[] a_lapTimes;
	private float f_raceProgress;

	public TimerMode Mode { set { en_mode = value; } }
	public bool IsAIplayer { set { b_isAIplayer = value; } }
	public PlayerNetwork MyPlayerNetwork { get { return o_myPlayerNetwork; } set { o_myPlayerNetwork = value; } }
	public AINetwork MyAINetwork { get { return o_myAINetwork; } set { o_myAINetwork = value; } }
	public TimerState State { get { return en_state; } }
	public Transform NextWaypoint { get { return tr_nextWaypoint; } }

	public int CheckpointID
	{
		get { return i_checkpointID; }
		set { i_checkpointID = value; }
	}

	public float RaceProgress
	{
		get
		{
			// Remote timers, and timers not yet started, return the value set from outside.
			if (en_mode != TimerMode.Local || o_currCheckpoint == null) return f_raceProgress;
			if (en_state == TimerState.Ended) return 1f;
			// Distance along the track: the checkpoint's start plus its length, minus the distance
			// still left to the next checkpoint.
			float f_position = o_currCheckpoint.position + o_currCheckpoint.length - (o_currCheckpoint.next.transform.position - transform.position).magnitude;
			// With a 1000-unit track, 3 laps, lap 2 and position 250, progress is (1000 + 250) /
			// 3000, about 0.42.
			return Mathf.Clamp01(((i_lap - 1) * Track.Instance.length + f_position) / (Track.Instance.laps * Track.Instance.length));
		}
		set { f_raceProgress = value; }
	}

	// at the start, past the finish line
	public void StartTimer()
	{
		o_currCheckpoint = Track.Instance.checkpoints[0];
		tr_nextWaypoint = o_currCheckpoint.next.GetRandomWaypoint;
		a_lapTimes = new float[Track.Instance.laps];
		i_lap = 1;
		i_checkpointID = 0;
		f_lapTime = 0f;
		f_totalTime = 0f;
	}

	void Update()
	{
		// Counting waits for both StartTimer and the race state, so time before the start is not
		// counted.
		if (en_state == TimerState.Waiting && o_currCheckpoint != null && GameNetworkMgr.instance.CurrentGameState == GameState.Race)
		{
			en_state = TimerState.Counting;
		}
		if (en_state == TimerState.Counting)
		{
			f_lapTime += Time.deltaTime;
			f_totalTime += Time.deltaTime;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Only the next checkpoint's collider counts, so checkpoints cannot be skipped or counted
		// twice.
		if (en_state == TimerState.Waiting || o_currCheckpoint == null || other != o_currCheckpoint.next.collider) return;

		o_currCheckpoint = o_currCheckpoint.next;
		tr_nextWaypoint = o_currCheckpoint.next.GetRandomWaypoint;
		if (en_mode != TimerMode.Local || en_state == TimerState.Ended) return;

		i_checkpointID++;
		if (o_currCheckpoint.isFinishLine)
		{
			a_lapTimes[i_lap - 1] = f_lapTime;
			if (b_isAIplayer) o_myAINetwork.EventSetLapTime(i_lap, f_lapTime);
			else o_myPlayerNetwork.EventSetLapTime(i_lap, f_lapTime);
			f_lapTime = 0f;
			i_lap++;
			if (i_lap > Track.Instance.laps)
			{
				Finish();
			}
		}
	}

	void Finish()
	{
		en_state = TimerState.Ended;
		// Keeps the lap at the last one, so the progress formula stays within the final lap.
		i_lap = Track.Instance.laps;
		if (b_isAIplayer)
		{
			o_myAINetwork.EventHorseFinished(f_totalTime);
		}
		else
		{
			o_myPlayerNetwork.EventHorseFinished(f_totalTime);
		}
		GameNetworkMgr.instance.PlayerFinished();
		// Only a player, not an AI, switches the game to the results.
		if (!b_isAIplayer)
		{
			GameNetworkMgr.instance.OnSetStatus((int)GameState.Results);
		}
	}

	public void SetRemoteLapTime(int ai_lap, float af_time)
	{
		// The lap is 1-based here, while GetLapTime takes a 0-based index.
		a_lapTimes[ai_lap - 1] = af_time;
	}

	public float GetCurrentLapTime()
	{
		return f_lapTime;
	}

	public float GetLapTime(int ai_lap)
	{
		return a_lapTimes[ai_lap];
	}
}
