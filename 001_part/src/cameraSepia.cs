using UnityEngine;

// on the Main Camera (and the race's camera): turns its sepia image effect on and off while a menu is open
[System.Serializable]
public class cameraSepia : MonoBehaviour
{
	public void SetSepia(bool ab_value)
	{
		((SepiaToneEffect)GetComponent(typeof(SepiaToneEffect))).enabled = ab_value;
	}

	public void InstantSetSepia(bool ab_value)
	{
		SetSepia(ab_value);
	}
}
