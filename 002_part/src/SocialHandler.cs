using UnityEngine;

// the game's social side: once Facebook is enabled it asks whether the player likes the game's page, and keeps the answer
public class SocialHandler : MonoBehaviour
{
	private static SocialHandler instance;
	public static SocialHandler Instance { get { return instance; } }

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if (profile.b_facebookEnabled && !PlayerPrefs.HasKey("OurPageLiked"))
		{
			FacebookHandler.Instance.StartActionFB(FacebookHandler.FacebookActions.GetLikes);
		}
	}

	public void OurPageLiked()
	{
		PlayerPrefs.SetInt("OurPageLiked", 1);
		Debug.Log("FB -- our page is liked");
	}
}
