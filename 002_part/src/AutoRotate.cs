using UnityEngine;

/// <summary>
/// Simple script for making a wheel automatically rotate in relation to a moving object.
/// </summary>
public class AutoRotate : MonoBehaviour {
	public Transform tr_wheel;

	private Transform tr;
	private Vector3 v_lastPosition;
	private float f_circumference;
	private float f_traveled;

	void Start () {
		tr = transform;
		tr.position = tr_wheel.position;
		v_lastPosition = tr.position;
		Renderer r = tr_wheel.GetComponentInChildren<Renderer>();
		// The wheel's height is taken as its diameter; a wheel 1 unit tall covers about 3.14 units
		// per turn.
		f_circumference = r.bounds.size.y * Mathf.PI;
	}

	void Update () {
		f_traveled = tr.InverseTransformPoint(v_lastPosition).y;
		// Degrees are distance over circumference times 360; moving 1.57 units on a 3.14
		// circumference turns 180.
		tr_wheel.Rotate(f_traveled / f_circumference * 360, 0, 0);
		v_lastPosition = tr.position;
	}
}
