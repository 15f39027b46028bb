// Stand-ins for Prime31's Unity plugins that the game calls: Facebook (a session that logs in at once; posts and
// images are written to the folder Facebook in the persistent path; the graph request "me/likes" answers with the
// page ids listed in Facebook/likes.txt), Etcetera (the gallery is the folder Gallery; alerts are logged), Play
// Game Services (sign-in succeeds; unlocked achievements are kept in PlayGames/achievements.txt and shown in the
// log), Google In-App Billing (the store answers a purchase after a second: unpaid, unless a test's own call has
// set PaysForTests), and Utils.logObject. Nothing reaches the services' servers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
		public string message;

		public override string ToString() { return message; }
	}

	public enum HTTPVerb { GET, POST, DELETE }

	public enum FacebookSessionDefaultAudience { None, OnlyMe, Friends, Everyone }

	static class Folder
	{
		public static string Of(string name)
		{
			string dir = Path.Combine(Application.persistentDataPath, name);
			Directory.CreateDirectory(dir);
			return dir;
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action reauthorizationSucceededEvent;

		internal static void SessionOpened() { if (sessionOpenedEvent != null) sessionOpenedEvent(); }
		internal static void Reauthorized() { if (reauthorizationSucceededEvent != null) reauthorizationSucceededEvent(); }
	}

	public static class FacebookAndroid
	{
		static bool session;

		/// <summary>
		/// In this stub init ignores its argument and does nothing, while the real plugin sets up
		/// the Facebook SDK.
		/// </summary>
		public static void init(bool printDebug) { }

		public static bool isSessionValid() { return session; }

		public static void loginWithReadPermissions(string[] permissions)
		{
			session = true;
			Debug.Log("Facebook: logged in (" + string.Join(", ", permissions) + ")");
			FacebookManager.SessionOpened();
		}

		/// <summary>
		/// Here the grant is always reported as given, with no dialog and the audience ignored,
		/// while the real plugin asks the player and can raise reauthorizationFailedEvent.
		/// </summary>
		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience audience)
		{
			Debug.Log("Facebook: may publish (" + string.Join(", ", permissions) + ")");
			FacebookManager.Reauthorized();
		}
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		static string Next(string extension)
		{
			string dir = Folder.Of("Facebook");
			return Path.Combine(dir, "post" + (Directory.GetFiles(dir, "post*").Select(Path.GetFileNameWithoutExtension).Distinct().Count() + 1) + extension);
		}

		public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
		{
			string file = Next(".txt");
			File.WriteAllText(file, string.Join("\n", message, link, linkName, linkToImage, caption));
			// The handler runs at once with no error, before the method returns, while the real
			// call answers only after the server responds.
			completionHandler(null, Path.GetFileName(file));
		}

		public void postImage(byte[] image, string message, Action<string, object> completionHandler)
		{
			string file = Next(".png");
			File.WriteAllBytes(file, image);
			File.WriteAllText(Path.ChangeExtension(file, ".txt"), message);
			completionHandler(null, Path.GetFileName(file));
		}

		public void graphRequest(string graphPath, HTTPVerb verb, Action<string, object> completionHandler)
		{
			// Only the path me/likes is answered here, while the real plugin sends any path to the
			// Graph API.
			if (graphPath != "me/likes") { completionHandler("unknown graph path " + graphPath, null); return; }
			string likes = Path.Combine(Folder.Of("Facebook"), "likes.txt");
			List<object> data = (File.Exists(likes) ? File.ReadAllLines(likes) : new string[0]).Where(l => l.Trim().Length > 0)
				.Select(id => (object)new Dictionary<string, object> { { "id", id.Trim() } }).ToList();
			completionHandler(null, new Dictionary<string, object> { { "data", data } });
		}
	}

	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(obj); }
	}

	public static class EtceteraAndroid
	{
		public static bool saveImageToGallery(string pathToPhoto, string title)
		{
			if (!File.Exists(pathToPhoto)) return false;
			File.Copy(pathToPhoto, Path.Combine(Folder.Of("Gallery"), Path.GetFileName(pathToPhoto)), true);
			return true;
		}

		public static void showAlert(string title, string message, string positiveButton)
		{
			Debug.Log("Alert: " + title + " / " + message + " [" + positiveButton + "]");
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;

		internal static void SignedIn(string player) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(player); }
	}

	public static class PlayGameServices
	{
		static string File_ { get { return Path.Combine(Folder.Of("PlayGames"), "achievements.txt"); } }

		public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) { }

		public static void authenticate() { GPGManager.SignedIn("player"); }

		/// <summary>
		/// showsCompletionNotification is ignored here, so no notification appears.
		/// </summary>
		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			if (!File.Exists(File_) || !File.ReadAllLines(File_).Contains(achievementId)) File.AppendAllText(File_, achievementId + "\n");
		}

		public static void showAchievements()
		{
			string[] unlocked = File.Exists(File_) ? File.ReadAllLines(File_) : new string[0];
			Debug.Log("Play Games achievements: " + (unlocked.Length == 0 ? "none unlocked" : string.Join(", ", unlocked)));
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<string> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;

		internal static void Answer(string sku, bool paid)
		{
			if (paid) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(sku); }
			else if (purchaseFailedEvent != null) purchaseFailedEvent("unpaid: " + sku);
		}
	}

	public static class GoogleIAB
	{
		/// <summary>Only a test's own call sets this: the store then takes the payment.</summary>
		public static bool PaysForTests;

		/// <summary>
		/// In this stub init ignores the key and does nothing.
		/// </summary>
		public static void init(string publicKey) { }

		public static void purchaseProduct(string sku)
		{
			GameObject go = new GameObject("GoogleIAB");
			go.AddComponent<StoreAnswer>().sku = sku;
		}
	}

	/// <summary>The store's answer, a second after the purchase was asked for.</summary>
	class StoreAnswer : MonoBehaviour
	{
		internal string sku;

		System.Collections.IEnumerator Start()
		{
			yield return new WaitForSeconds(1f);
			GoogleIABManager.Answer(sku, GoogleIAB.PaysForTests);
			Destroy(gameObject);
		}
	}
}
