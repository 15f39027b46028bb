using UnityEngine;

public class GAHandler : MonoBehaviour
{
	internal static GAHandler Instance;

	void Awake()
	{
		Instance = this;
	}

	public void SendRaceParams()
	{
	}
}
