/*
 * Walks the title screens: the splash, the language flags, and the main menu with its Continue,
 * Load Game, New Game and Credits entries. Each test runs a short script from a fresh start and
 * checks the labels and buttons in the recorded screen text, plus the profile's language.
 */
using System.IO;
using Xunit;

namespace Tests
{
	public class TitleMenuTests
	{
		[Fact]
		public void SplashFadesToTheLanguageChoice()
		{
			Play play = new Play();
			play.Run("wait 2");
			// The first screen is still the splash, with no flags; two seconds later all six flags
			// are shown.
			Assert.DoesNotContain("[button:english]", play.After(0));
			foreach (string flag in new[] { "english", "french", "espanol", "german", "magyar", "russian" })
				Assert.Contains("[button:" + flag + "]", play.Last);
		}

		[Fact]
		public void AFlagSetsTheLanguageOfTheMainMenu()
		{
			Play play = new Play();
			play.Run("wait 2", "click magyar", "wait 2");
			// The chosen flag's name is stored as the language, and the menu labels switch to
			// Hungarian.
			Assert.Equal("magyar", play.Static("profile", "language"));
			Assert.Contains("[button] Új játék", play.Last);
			Assert.Contains("[button] Készítők", play.Last);
		}

		[Fact]
		public void ContinueAndLoadNeedTheSaveOfTheCurrentSlot()
		{
			Play play = new Play();
			play.Run(Play.ToMainMenu);
			Assert.Contains("[button] Continue (disabled)", play.Last);
			Assert.Contains("[button] Load Game (disabled)", play.Last);
			Assert.Contains("[button] New Game\n", play.Last);

			// Any save0.dat, even an empty one, enables Continue and Load Game on the next start.
			File.WriteAllText(Path.Combine(play.DataPath, "save0.dat"), string.Empty);
			play.Run(Play.ToMainMenu);
			Assert.Contains("[button] Continue\n", play.Last);
			Assert.Contains("[button] Load Game\n", play.Last);
		}

		[Fact]
		public void NewGameShowsTheStoryPagesThenTheCharacterChoice()
		{
			Play play = new Play();
			// The first story page hides its button briefly and shows it again; the second page
			// shows no button, and escape leaves the story.
			play.Run(Play.Then(Play.ToMainMenu, "click New Game", "wait 2", "click buttonNull", "wait 4", "click buttonNull", "wait 1", "key escape"));
			Assert.Contains("Once upon a time", play.After(5));
			Assert.Contains("no control buttonNull", play.After(6));
			Assert.Contains("[button:buttonNull]", play.After(7));
			Assert.Contains("The farm was quiet", play.After(9));
			Assert.DoesNotContain("[button:buttonNull]", play.After(9));
			Assert.DoesNotContain("The farm was quiet", play.Last);
		}

		[Fact]
		public void CreditsReturnToTheMainMenuByBackOrEscape()
		{
			Play play = new Play();
			// Back and escape must both return from the credits to the main menu.
			play.Run(Play.Then(Play.ToMainMenu, "click Credits", "wait 2", "click Back", "wait 2", "click Credits", "wait 2", "key escape"));
			Assert.Contains("[button] Back", play.After(5));
			Assert.DoesNotContain("New Game", play.After(5));
			Assert.Contains("[button] New Game", play.After(7));
			Assert.Contains("[button] Back", play.After(9));
			Assert.DoesNotContain("New Game", play.After(9));
			Assert.Contains("[button] New Game", play.Last);
		}
	}
}
