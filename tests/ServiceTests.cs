/*
 * Covers the features that reach outside services and platform builds: the horse screenshot and
 * posting it, the in-app store, the achievements button, interstitials and cloud saving. Flags in
 * Play.Build select the platform, and BeforeStart lets a test change a static field before the
 * game starts. Results are checked in the recorded screens, the log lines the services print, and
 * the files written under PersistentPath and DataPath.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class ServiceTests
	{
		/// <summary>
		/// A new game with its first pages dismissed, leaving the player in the stable.
		/// </summary>
		static readonly string[] InStable = Play.Then(Play.NewGame, "click Next", "click Next", "click Close");

		/// <summary>
		/// Turns on the third toggle in Settings, which enables posting, then returns to the game.
		/// </summary>
		static readonly string[] FacebookOn = { "click Menu", "wait 2", "click Options", "wait 2", "click Settings", "wait 2", "click toggleOn #3", "click buttonOK", "wait 2", "click Back", "wait 2", "click Back to Game", "wait 2" };

		static readonly string[] ToStore = Play.Then(InStable, "click Menu", "wait 2", "click Store", "wait 2");

		[Fact]
		public void TheScreenshotOpensTheHorsesPictureAndSaveWritesThePNG()
		{
			Play play = new Play();
			play.Run(Play.Then(InStable, "click buttonNull", "wait 1", "look Main Camera", "click Save", "wait 1", "look Main Camera"));
			// Back(5) is the picture screen: a 400x300 texture and a Save button, and no post
			// button while posting is off; sepia stays on while the picture shows and goes off
			// after Save.
			Assert.Contains("[texture]  400x300\n[box:boxPic]\n[button] Save\n", play.Back(5));
			Assert.DoesNotContain("Post to Facebook", play.Back(5));
			Assert.Contains("  sepia on", play.Back(4));
			Assert.Contains("  sepia off", play.Last);
			Assert.Contains("Alert: Picture saved / The picture of your horse is in your gallery. [OK]", play.Back(3));
			// The first saved picture is numbered 1; only its first four bytes are compared with
			// the expected header.
			byte[] png = File.ReadAllBytes(Path.Combine(play.PersistentPath, "Gallery", "SMC_screenshot_1.png"));
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
			Assert.Contains("[texture] FacebookButton 100x100", play.Back(2));
		}

		[Fact]
		public void WithFacebookEnabledThePictureIsPostedAndThePagesLikesAreAskedFor()
		{
			Play play = new Play();
			Directory.CreateDirectory(Path.Combine(play.PersistentPath, "Facebook"));
			// Seeds the likes file under PersistentPath before the run; the test then expects the
			// page to be reported as liked.
			File.WriteAllText(Path.Combine(play.PersistentPath, "Facebook", "likes.txt"), "YOUR_FACEBOOK_PAGE_ID\n");
			play.Run(Play.Then(Play.Then(InStable, FacebookOn), "click buttonNull", "wait 1", "click Post to Facebook", "wait 2", "click buttonActivate", "wait 1", "click buttonFarm", "wait 6", "touch StableCollider", "click Close", "click buttonEnter", "wait 6"));
			Assert.Contains("Alert: Picture posted / The picture of your horse is on your Facebook page. [OK]", play.Output);
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(play.PersistentPath, "Facebook", "post1.png")).Take(4));
			Assert.Contains("FB -- our page is liked", play.Output);
		}

		[Fact]
		public void TheAndroidStoreWaitsAndAnswersUnpaidWithTheMoneyUnchanged()
		{
			Play play = new Play { Build = new[] { "--android" } };
			// Buying the pack labelled 5 000 shows the wait message and then the failure, and
			// money stays at 1000.
			play.Run(Play.Then(ToStore, "click buttonNull #2", "wait 0.5", "wait 1", "click Back", "wait 1"));
			Assert.Contains("[label] 5 000", play.Back(6));
			Assert.Contains("[label] Please wait...", play.Back(4));
			Assert.Contains("[label] The purchase failed. Please try again later.", play.Back(3));
			Assert.Contains("[label] 1 500", play.Last);
			Assert.Equal(1000, play.Static("profile", "money"));
		}

		[Fact]
		public void APaidPurchaseAddsTheGoldAndOpensTheSaveMenu()
		{
			// Setting the static PaysForTests field by reflection before start makes the purchase
			// succeed: money goes from 1000 to 6000, and a slot list with an Empty slot opens.
			Play play = new Play { Build = new[] { "--android" }, BeforeStart = p => p.Type("Prime31.GoogleIAB").GetField("PaysForTests").SetValue(null, true) };
			play.Run(Play.Then(ToStore, "click buttonNull #2", "wait 2", "click Continue", "wait 2"));
			Assert.Contains("[label] Thank you! Your gold has been added.", play.Back(3));
			Assert.Equal(6000, play.Static("profile", "money"));
			Assert.Contains("[button] Empty", play.Last);
		}

		[Fact]
		public void TheAndroidPlayGamesButtonShowsTheAchievementsAfterSignIn()
		{
			Play play = new Play { Build = new[] { "--android" } };
			play.Run(Play.Then(InStable, "click Menu", "wait 2", "click gpgLogo"));
			Assert.Contains("GPG -- authenticationSucceededEvent: player", play.Output);
			Assert.Contains("Play Games achievements: none unlocked", play.Last);
		}

		[Fact]
		public void TheAndroidMainMenuShowsAnInterstitialFromTheSecondStart()
		{
			Play play = new Play { Build = new[] { "--android" } };
			// Two starts of the same Play: the first start shows no interstitial, and the second
			// start does.
			play.Run(Play.ToMainMenu);
			Assert.DoesNotContain("Chartboost", play.Output);
			play.Run(Play.ToMainMenu);
			Assert.Contains("Chartboost: interstitial shown (default)", play.Output);
		}

		[Fact]
		public void TheSteamBuildSavesInTheCloudAndContinuesFromIt()
		{
			// With this publisher flag, the save goes to PersistentPath/SteamCloud and not to
			// DataPath, and Continue still loads it.
			Play play = new Play { Build = new[] { "--publisher", "Steam" } };
			play.Run(Play.Then(InStable, "click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2"));
			Assert.True(File.Exists(Path.Combine(play.PersistentPath, "SteamCloud", "save0.dat")));
			Assert.False(File.Exists(Path.Combine(play.DataPath, "save0.dat")));
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 8"));
			Assert.Contains("level: Stable_ios", play.Output);
		}
	}
}
