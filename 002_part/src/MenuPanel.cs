using UnityEngine;

// a panel of the race's menu: UIPanelManager dismisses it when another comes in
public class MenuPanel : MonoBehaviour
{
	public void Dismiss()
	{
		gameObject.SetActive(false);
	}
}
