using UnityEngine;

// a mark on a training track: b_last marks where a block ends; the last mark of the end block ends the run when the horse reaches it
[System.Serializable]
public class animTick : MonoBehaviour
{
	public bool b_last;

	private Transform tr_pull;
	private bool b_passed;

	void Start()
	{
		tr_pull = GameObject.Find("NowObject").transform;
	}

	void Update()
	{
		// passes once, on the first frame NowObject reaches its z; after that every frame returns
		// at once.
		if (b_passed || tr_pull.position.z < transform.position.z) return;
		b_passed = true;
		if (b_last && transform.parent.name.StartsWith("TrainingEnd")) SendMessageUpwards("EndTraining", SendMessageOptions.DontRequireReceiver);
	}
}
