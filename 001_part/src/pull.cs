/*
 * Moves this object forward along z at the speed held in the static f_speed, which rhythm.SetAnim
 * writes. Start zeroes the speed and activates the scene object for the current training prefix.
 * Update translates the object each frame and sends the scaled speed to the background.
 */
using System;
using UnityEngine;
[Serializable]
public class pull
	: MonoBehaviour {
	[NonSerializedAttribute]
	public static float f_speed;

	public GameObject go_trainingA;
	public GameObject go_trainingB;
	public GameObject go_trainingC;
	public GameObject go_trainingD;
	public float f_backgroundSpeed;
	public GameObject go_background;
	private GameObject go_activated;
	private float f_previousSpeed;
	
	public virtual void Start () {
		this.f_previousSpeed = pull.f_speed = 0;
		if (profile.currentTraining.StartsWith("TrainingA")) {
			this.go_activated = this.go_trainingA;
		}
		if (profile.currentTraining.StartsWith("TrainingB")) {
			this.go_activated = this.go_trainingB;
		}
		if (profile.currentTraining.StartsWith("TrainingC")) {
			this.go_activated = this.go_trainingC;
		}
		if (profile.currentTraining.StartsWith("TrainingD")) {
			this.go_activated = this.go_trainingD;
		}
		this.go_activated.SetActive(true);
		this.go_background.BroadcastMessage("SetSpeed", (pull.f_speed * this.f_backgroundSpeed));
	}
	
	public virtual void Update () {  
		if (pull.f_speed != 0) {
			this.transform.Translate(0, 0, Time.deltaTime * pull.f_speed);
		}
		// f_previousSpeed holds the last value sent, so SetSpeed is broadcast once per change
		// rather than every frame.
		if (this.f_previousSpeed != pull.f_speed) {
			this.f_previousSpeed = pull.f_speed;
			this.go_background.BroadcastMessage("SetSpeed", (pull.f_speed * this.f_backgroundSpeed));
		}
	}
	
	public virtual void Main () {
	}
	
}
