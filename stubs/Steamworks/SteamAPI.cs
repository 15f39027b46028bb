// Stand-in for the Steamworks wrapper's SteamAPI (Steam Cloud): the cloud is a folder, "SteamCloud" in
// Application.persistentDataPath. Only the Steam build (profile.e_publisher == Publisher.Steam) uses it.
using System.IO;
using UnityEngine;

public static class SteamAPI
{
	static string CloudPath(string file) { return Path.Combine(Application.persistentDataPath, "SteamCloud", file); }

	public static bool CloudExists(string file) { return File.Exists(CloudPath(file)); }
}
