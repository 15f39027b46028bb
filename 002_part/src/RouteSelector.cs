using UnityEngine;

public class RouteSelector : MonoBehaviour
{
	internal static RouteSelector instance;

	// the route chosen in the lobby holds when the level reloads into the room
	private static int i_selectedRoute;

	public GameObject[] go_routes;
	public GameObject go_minimapCamera;

	public int SelectedRoute
	{
		get { return i_selectedRoute; }
		set
		{
			i_selectedRoute = value;
			ShowRoute();
		}
	}

	void Awake()
	{
		instance = this;
		ShowRoute();
	}

	void ShowRoute()
	{
		for (int ii = 0; ii < go_routes.Length; ii++)
		{
			go_routes[ii].SetActive(ii == i_selectedRoute);
		}
	}

	public void SetMinimapCamera(bool ab_enable)
	{
		go_minimapCamera.SetActive(ab_enable);
	}
}
