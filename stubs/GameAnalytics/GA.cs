// Stand-in for the GameAnalytics Unity SDK (GA.API.Design.NewEvent): each event is written, a line each, to
// GameAnalytics.log in the persistent path instead of being sent to GameAnalytics' servers.
using System.Globalization;
using System.IO;
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName, float eventValue, Vector3 trackPosition)
			{
				File.AppendAllText(Path.Combine(Application.persistentDataPath, "GameAnalytics.log"),
					"design " + eventName + " " + eventValue.ToString(CultureInfo.InvariantCulture) + " at " + trackPosition.x.ToString(CultureInfo.InvariantCulture) + " " + trackPosition.y.ToString(CultureInfo.InvariantCulture) + " " + trackPosition.z.ToString(CultureInfo.InvariantCulture) + "\n");
			}
		}
	}
}
