/*
 * Plays a looping walk and lets head poses play over it: every state whose name starts with
 * HeadPose runs once on layer 100, limited to t_transform's hierarchy.
 */
using UnityEngine;

[System.Serializable]
public class horsetemp : MonoBehaviour
{
	private AnimationState walk1;
	private AnimationState headPose1;
	
	public float f_normalizedTime;
	public Transform t_transform;
	
	public void Start()
	{
		animation.wrapMode = WrapMode.Loop;
		animation["Kick1"].wrapMode = WrapMode.Once;
		foreach (AnimationState state1 in animation)
		{
			if (state1.name.StartsWith("HeadPose"))
			{
				state1.layer = 100;
				state1.AddMixingTransform(t_transform);
				state1.wrapMode = WrapMode.Once;
			}
		}
		animation.CrossFade("Walk1");
	}
	
	public void Update()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			// Fire1 plays HeadPose9 at once with a 0.3 second fade.
			animation.CrossFadeQueued("HeadPose9", 0.3f, QueueMode.PlayNow);
		}
		if (Input.GetKeyDown("c"))
		{
			animation.CrossFade("Walk1");
		}
	}
}
