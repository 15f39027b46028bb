/*
 * Times one racer over a chain of checkpoints and reports how far through the race it is. Start
 * waits for Track.Instance, then Reset_ puts the racer at the first checkpoint on lap 1. For the
 * local racer, each entry into the expected next trigger moves on one checkpoint, and the finish
 * line closes a lap. Other racers only mirror lap, lap times and the two progress floats pushed
 * into them. OnGUI stacks one progress bar per racer on screen, and the local racer also gets a
 * stats panel.
 */
using System.Collections;
using UnityEngine;

public class Competitior : MonoBehaviour {
	/// <summary>
	/// Shared by all racers, so that each one's progress bar gets its own row in the same frame.
	/// </summary>
	static int drawedFrame = 0;
	static int drawPos;

	public GameObject[] go_eventListener;
	private Checkpoint curChk;
	
	private Collider nextCollider;
	
	private Transform tr;
	
	internal bool isMine = false;
	internal bool started = false;
	internal bool finished = false;
	internal bool paused = false;
	internal int lap = 0;
	internal float totalTime = 0;
	internal float lapTime = 0;
	internal float lastLapTime = 0;
	internal float checkpointTime = 0; 
	internal float[] lapTimes = null;
	
	internal float f_currentPosition;
	internal float f_raceProgress;

	private void Awake() {
		tr = transform;
	}
	
	private IEnumerator Start() {
		Debug.Log("Competitor start.");
		while(!Track.Instance) yield return null;
		Reset_();
		started = true;
	}
	
	private void Update() {
		if (started && !finished && !paused) {
			totalTime += Time.deltaTime;
			lapTime += Time.deltaTime;
		}
	}
	
	private void OnTriggerEnter(Collider other) {
		// Only the collider of the checkpoint after the current one counts, so skipping or driving
		// back through a trigger does nothing.
		if (isMine && started && !finished && other == nextCollider) {
			curChk = curChk.next;
			// Each checkpoint reached must have a next one whose next is set, or this throws.
			nextCollider = curChk.next.collider;
			if (curChk.isFinishLine) {
				lastLapTime = lapTime;
				lapTimes[lap - 1] = lapTime;
				
				foreach(GameObject go in go_eventListener)
				{
					go.SendMessage("OnLapFinished", SendMessageOptions.DontRequireReceiver);
				}
				
				lapTime = 0;
				lap++;
				// With 3 laps, finishing lap 3 makes lap 4, which is clamped back to 3 and ends
				// the race.
				if (lap > Track.Instance.laps) {
					lap = Track.Instance.laps;
					finished = true;
				}
			} else {
				checkpointTime = lapTime;
			}
		}
	}
	
	private float CurrentPosition() {
		if (isMine) {
			// Adds the part of this segment already covered, taken as segment length minus
			// straight-line distance left to the next checkpoint: position 100, length 30, 10
			// units away gives 120.
			return curChk.position + (curChk.length - (curChk.next.tr.position - tr.position).magnitude);
		} else {
			return f_currentPosition;
		}
	}
	
	public float RaceProgress() {
		if (isMine) {
			if (!started) {
				return 0;
			} else if (!finished) {
				// Laps already done plus position on this lap, over the whole race: lap 2, track
				// length 500, 3 laps, position 120 gives 620 / 1500 ≈ 0.41.
				return ((lap - 1) * Track.Instance.length + CurrentPosition()) / (Track.Instance.laps * Track.Instance.length);
			} else {
				return 1f;
			}
		} else {
			return f_raceProgress;
		}
	}
	
	private void Reset_() {
		Debug.Log("reset");
		curChk = Track.Instance.checkpoints[0];
		nextCollider = curChk.next.collider;
		started = false;
		finished = false;
		lap = 1;
		totalTime = 0;
		lapTime = 0;
		lastLapTime = 0;
		checkpointTime = 0;
		lapTimes = new float[Track.Instance.laps];
	}
	
	/// <summary>
	/// Message receiver that overwrites lap and fills that lap's slot, which is how remote racers
	/// get their lap data.
	/// </summary>
	private void OnLapFinished(int lap, float time) {
		this.lap = lap;
		lapTimes[lap - 1] = time;
		Debug.Log(string.Format("onLapFinished lap: {0} time: {1:0.00}", lap, time));
	}

	private void OnGUI() {
		// The first Repaint of a new frame resets the shared row counter.
		if (drawedFrame != Time.frameCount && Event.current.type == EventType.Repaint) {
			drawedFrame = Time.frameCount;
			drawPos = 0;
		}
		if (Track.Instance && curChk) {
			DrawRaceProgress(new Rect(0, drawPos * 25 + 20, 550, 20)); drawPos++;
			if (isMine)  DrawStats(new Rect(Screen.width - 200, 0, 200, 300));
		}
	}
	
	public void DrawStats(Rect ar_rect)
	{
		GUI.Box(ar_rect, string.Empty);

		GUILayout.BeginArea(ar_rect);
	
		GUILayout.Label(string.Format("Laps {0}/{1}", lap, Track.Instance.laps));
		GUILayout.Label(string.Format("Time: {0:0.000}", FmtTime(totalTime)));
		GUILayout.Label(string.Format("Lap time: {0:0.000}", FmtTime(lapTime)));
		GUILayout.Label(string.Format("Last lap time: {0:0.000}", FmtTime(lastLapTime)));
		GUILayout.Label(string.Format("Checkpoint time: {0:0.000}", FmtTime(checkpointTime)));
		GUILayout.Label("-----------------");
		for (int i = 0; i < lapTimes.Length; i++) {
			if (lapTimes[i] > 0) GUILayout.Label(string.Format("Lap {0}: {1:0.000}", i, FmtTime(lapTimes[i])));
		}
		
		GUILayout.EndArea();
	}
	
	public void DrawRaceProgress(Rect ar_rect)
	{
		GUI.Box(new Rect(ar_rect.x, ar_rect.y, 100, ar_rect.height), "name");
		
		ar_rect.x += 100;
		ar_rect.width -= 100;
		
		float f_lapShare = 1f / Track.Instance.laps;
		for (int i = 0; i < Track.Instance.laps; i++) {
			GUI.Box(new Rect(ar_rect.x + i * ar_rect.width * f_lapShare, ar_rect.y, ar_rect.width * f_lapShare, ar_rect.height), lapTimes[i] > 0 ? FmtTime(lapTimes[i]) : string.Empty);
		}
		// Drawn over the per-lap boxes, its width is the fraction of the race done.
		GUI.Box(new Rect(ar_rect.x, ar_rect.y, ar_rect.width * RaceProgress(), ar_rect.height), string.Empty);
	}

	private void OnDrawGizmos() {
		if (curChk) Gizmos.DrawSphere(curChk.transform.position, 0.5f);
	}
	
	/// <summary>
	/// Formats minutes and seconds: 65.3 gives "01:05.30". Zero or less gives the dash placeholder,
	/// so unfinished laps stay blank.
	/// </summary>
	private string FmtTime(float t) {
		string outp = "--:--:--";
		if (t > 0) {
			float secs = Mathf.Repeat(t, 60);
			int mins = Mathf.FloorToInt(t / 60);
			
			outp = string.Empty + mins.ToString("d2") + ":" + (secs < 10 ? "0" : string.Empty) + secs.ToString("f2");
		}
		return outp;
	}
}
