using UnityEngine;

// the scenery behind a training track: it scrolls at the speed that the pull gives it
[System.Serializable]
public class backgroundScroll : MonoBehaviour
{
	private float f_speed;
	private float f_offset;

	void SetSpeed(float af_speed)
	{
		f_speed = af_speed;
	}

	void Update()
	{
		f_offset = (f_offset + f_speed * Time.deltaTime) % 1f;
		renderer.material.SetFloat("_Offset", f_offset);
	}
}
