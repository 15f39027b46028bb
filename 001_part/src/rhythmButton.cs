using UnityEngine;

// an arrow of the rhythm training, or a gap with no key: it moves with its row towards the horse, and the key pressed
// while it passes the horse is judged by how far it has passed; rhythm hears each result
[System.Serializable]
public class rhythmButton : MonoBehaviour
{
	public string s_key;

	private static readonly string[] s_keys = { "up", "down", "left", "right" };
	private string s_comboId;
	private float f_length;
	private Transform tr_horse;
	private bool b_done;

	void Start()
	{
		profile properties = (profile)GameObject.Find("profile").GetComponent(typeof(profile));
		tr_horse = properties.g_horse.transform;
	}

	void SetComboId(int ai_id)
	{
		s_comboId = ai_id.ToString();
	}

	void SetLength(float af_length)
	{
		f_length = af_length;
	}

	void Disable()
	{
		b_done = true;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (b_done || s_key == string.Empty) return;
		float f_passed = (tr_horse.position.z - transform.position.z) / f_length;
		if (f_passed < 0f) return;
		if (f_passed >= 1f) { Report("Miss"); return; }
		if (Input.GetKeyDown(s_key)) { Report(f_passed < 0.2f ? "Early" : f_passed < 0.4f ? "Good" : f_passed < 0.6f ? "Perfect" : f_passed < 0.8f ? "Good" : "Late"); return; }
		foreach (string s in s_keys)
			if (Input.GetKeyDown(s)) { Report("Wrong"); return; }
	}

	void Report(string as_result)
	{
		b_done = true;
		SendMessageUpwards("KeyResult", new string[] { as_result, s_comboId });
	}
}
