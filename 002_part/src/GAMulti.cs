/*
 * Returns the tracker Transform at the index RouteSelector reports as selected and deactivates
 * every other tracker; it returns null when that index is outside the array.
 */
using UnityEngine;

public class GAMulti : MonoBehaviour
{
	// instance
	internal static GAMulti Instance;
	
	//variables
	public Transform[] tr_trackers;
	
	
	void Awake()
	{
		Instance = this;
	}
	
	
	public Transform GetCurrentTracker()
	{
		Transform tr_tracker = null; 
		
		for(int i=0;i<tr_trackers.Length;i++)
		{
			if(i == RouteSelector.instance.SelectedRoute)
			{
				tr_tracker = tr_trackers[i];
			}
			else
			{
				tr_trackers[i].gameObject.SetActive(false);
			}
		}
		
		return tr_tracker;
	}
}
