using UnityEngine;

// on the multiplayer derby at the Gate: the notice that the gate to the race is still closed
[System.Serializable]
public class gateNotice : MonoBehaviour
{
	void SetGateGUI(bool ab_show)
	{
		if (ab_show) GameObject.Find("Tutorial").SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_GateClosed", profile.language, 3));
	}
}
