using UnityEngine;

// a pickup on a training track: gold coins, or a herb or metal named by its icon ("Herb03_icon_off"), collected as the horse runs past it
[System.Serializable]
public class collectible : MonoBehaviour
{
	public string s_item;
	public int i_amount;

	private Transform tr_pull;

	void Start()
	{
		tr_pull = GameObject.Find("NowObject").transform;
	}

	void Update()
	{
		if (tr_pull.position.z < transform.position.z) return;
		if (s_item == "Coins") SendMessageUpwards("CollectedCoins", i_amount);
		else if (s_item.StartsWith("Herb")) SendMessageUpwards("CollectedHerb", s_item);
		else SendMessageUpwards("CollectedMetal", s_item);
		gameObject.SetActive(false);
	}
}
