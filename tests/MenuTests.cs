/*
 * Checks the in-game menu opened from a fresh game in the Stable: pausing, quitting, graphics,
 * sound, settings and language options, and which choices survive a restart. Each Run of the same
 * Play restarts the program on the same data and persistent folders. A later Run therefore sees
 * only what an earlier one stored, and ToMainMenu clicks english each time. After(n) counts
 * commands from the start, so its indexes depend on the lengths of InStable and InOptions.
 */
using System.IO;
using Xunit;

namespace Tests
{
	public class MenuTests
	{
		/// <summary>
		/// New game plus two Next clicks and a Close past the tutorial: thirteen commands in all,
		/// which After(15) and After(17) count from.
		/// </summary>
		static readonly string[] InStable = Play.Then(Play.NewGame, "click Next", "click Next", "click Close", "wait 1");

		[Fact]
		public void TheGameMenuPausesAndResumes()
		{
			Play play = new Play();
			play.Run(Play.Then(InStable, "click Menu", "wait 2"));
			// With the menu open the profile is not ready, and the camera's sepia effect is on.
			Assert.False((bool)play.Static("profile", "b_ready"));
			Assert.True((bool)play.Field("SepiaToneEffect", "enabled", "Main Camera"));
			// Escape opens the same menu. After(15) is the wait after escape, which must list Save
			// Game; Back to Game clears it and resumes.
			play.Run(Play.Then(InStable, "key escape", "wait 2", "click Back to Game", "wait 2"));
			Assert.Contains("[button] Save Game", play.After(15));
			Assert.DoesNotContain("Save Game", play.Last);
			Assert.True((bool)play.Static("profile", "b_ready"));
			Assert.False((bool)play.Field("SepiaToneEffect", "enabled", "Main Camera"));
			// Clicking buttonEmpty must also bring the game's Menu button back.
			play.Run(Play.Then(InStable, "click Menu", "wait 2", "click buttonEmpty", "wait 2"));
			Assert.Contains("[button] Menu", play.Last);
		}

		[Fact]
		public void QuitAsksFirstAndEndsWithoutSaving()
		{
			Play play = new Play();
			play.Run(Play.Then(InStable, "click Menu", "wait 2", "click Quit", "wait 2", "click No", "wait 2"));
			// After(17) is the wait after Quit, where the confirmation offers Yes; No returns to
			// the game.
			Assert.Contains("[button] Yes", play.After(17));
			Assert.Contains("[button] Menu", play.Last);
			// save5.dat is read before quitting, so the final assertion proves that Yes ends
			// without rewriting it.
			string auto = File.ReadAllText(Path.Combine(play.DataPath, "save5.dat"));
			play.Run(Play.Then(InStable, "click Menu", "wait 2", "click Quit", "wait 2", "click Yes", "wait 2", "screen"));
			Assert.Contains("-- quit", play.Last);
			// The program ends at the quit, so the trailing screen command is never echoed.
			Assert.DoesNotContain("> screen", play.Output);
			Assert.Equal(auto, File.ReadAllText(Path.Combine(play.DataPath, "save5.dat")));
		}

		/// <summary>
		/// Seventeen commands, reaching the options panel from the Stable.
		/// </summary>
		static readonly string[] InOptions = Play.Then(InStable, "click Menu", "wait 2", "click Options", "wait 2");

		[Fact]
		public void GraphicsOptionsApplyOnOkAndRestoreOnCancel()
		{
			Play play = new Play();
			// Slider 1 sets quality and slider 2 brightness; OK applies quality 2, brightness 0.8
			// and an ambient light red of 0.8.
			play.Run(Play.Then(InOptions, "click Graphics", "wait 2", "slide 1 2", "slide 2 0.8", "click buttonOK", "wait 2"));
			Assert.Equal(2, play.Type("UnityEngine.QualitySettings").GetMethod("GetQualityLevel").Invoke(null, null));
			Assert.Equal(0.8f, play.Static("profile", "f_brightness"));
			Assert.Contains("r: 0.8", play.Static("UnityEngine.RenderSettings", "ambientLight").GetType().GetField("r").GetValue(play.Static("UnityEngine.RenderSettings", "ambientLight")).ToString().Insert(0, "r: "));
			// Cancel discards the slides, so quality 6 and brightness 0.5 are the values this
			// fresh run began with.
			play.Run(Play.Then(InOptions, "click Graphics", "wait 2", "slide 1 1", "slide 2 0.2", "click buttonCancel", "wait 2"));
			Assert.Equal(6, play.Type("UnityEngine.QualitySettings").GetMethod("GetQualityLevel").Invoke(null, null));
			Assert.Equal(0.5f, play.Static("profile", "f_brightness"));
			// Cancel after an applied OK returns to that OK's 0.8, not to the start value.
			play.Run(Play.Then(InOptions, "click Graphics", "wait 2", "slide 2 0.8", "click buttonOK", "wait 2", "click Graphics", "wait 2", "slide 2 0.3", "click buttonCancel", "wait 2"));
			Assert.Equal(0.8f, play.Static("profile", "f_brightness"));
			Assert.Equal(0.8f, play.Static("UnityEngine.RenderSettings", "ambientLight").GetType().GetField("r").GetValue(play.Static("UnityEngine.RenderSettings", "ambientLight")));
		}

		[Fact]
		public void VolumesReachTheMusicAndTheSoundEffects()
		{
			Play play = new Play();
			play.Run(Play.Then(InOptions, "click Sound", "wait 2", "slide 1 0.3", "slide 2 0.4", "click buttonOK", "wait 2", "click Back", "wait 2", "click Back to Game", "wait 2"));
			Assert.Equal(0.3f, play.Static("profile", "f_musicVolume"));
			Assert.Equal(0.4f, play.Static("profile", "f_soundVolume"));
			Assert.Equal(0.4f, play.Field("UnityEngine.AudioSource", "volume", "StableAmbience"));
			// The Spring music is only bounded by 0.3, so any lower volume passes.
			Assert.InRange((float)play.Field("UnityEngine.AudioSource", "volume", "Spring"), 0f, 0.3f);
			// After(20) is the output after "slide 1 0.3": the slider shows the value before OK is
			// pressed.
			Assert.Contains("[slider:hSlider] = 0.3\n", play.After(20));
			play.Run(Play.Then(InOptions, "click Sound", "wait 2", "slide 2 0.4", "click buttonOK", "wait 2", "click Sound", "wait 2", "slide 2 0.7", "click buttonCancel", "wait 2"));
			Assert.Equal(0.4f, play.Static("profile", "f_soundVolume"));
			Assert.Equal(0.4f, play.Field("UnityEngine.AudioSource", "volume", "StableAmbience"));
		}

		[Fact]
		public void SettingsSwitchTheTutorialAndFacebook()
		{
			Play play = new Play();
			// The first toggleOff turns the tutorial off and toggleOn #3 turns Facebook on, while
			// the autosave switch stays on.
			play.Run(Play.Then(InOptions, "click Settings", "wait 2", "click toggleOff", "click toggleOn #3", "click buttonOK", "wait 2"));
			Assert.False((bool)play.Static("profile", "b_tutorial"));
			Assert.True((bool)play.Static("profile", "b_autoSave"));
			Assert.True((bool)play.Static("profile", "b_facebookEnabled"));
			// toggleOff #2 is the autosave switch, as BackKeepsTheOptionsForTheNextStart shows;
			// Cancel must leave it on.
			play.Run(Play.Then(InOptions, "click Settings", "wait 2", "click toggleOff #2", "click buttonCancel", "wait 2"));
			Assert.True((bool)play.Static("profile", "b_autoSave"));
		}

		[Fact]
		public void ALanguageFlagReloadsTheLevelInThatLanguage()
		{
			Play play = new Play();
			// The flag reloads the level, so 8 seconds pass before the menu reads Menü, and the
			// choice is written to PlayerPrefs.txt.
			play.Run(Play.Then(InOptions, "click Language", "wait 2", "click magyar", "wait 8"));
			Assert.Equal("magyar", play.Static("profile", "language"));
			Assert.Contains("[button] Menü", play.Last);
			Assert.Contains("string\tlanguage\tmagyar", File.ReadAllText(Path.Combine(play.PersistentPath, "PlayerPrefs.txt")));
			// ToMainMenu clicks english at each start, so this run is back in English, and Cancel
			// keeps it.
			play.Run(Play.Then(InOptions, "click Language", "wait 2", "click buttonCancel", "wait 2"));
			Assert.Equal("english", play.Static("profile", "language"));
			Assert.Contains("[button] Graphics", play.Last);
		}

		[Fact]
		public void BackKeepsTheOptionsForTheNextStart()
		{
			Play play = new Play();
			play.Run(Play.Then(InOptions, "click Sound", "wait 2", "slide 1 0.3", "click buttonOK", "wait 2", "click Settings", "wait 2", "click toggleOff #2", "click buttonOK", "wait 2", "click Back", "wait 2"));
			// A bare restart to the main menu must still read music 0.3 and autosave off, which
			// the Back above stored.
			play.Run(Play.ToMainMenu);
			Assert.Equal(0.3f, play.Static("profile", "f_musicVolume"));
			Assert.False((bool)play.Static("profile", "b_autoSave"));
			// Leaving with escape instead of Back does not store 0.9.
			play.Run(Play.Then(InOptions, "click Sound", "wait 2", "slide 1 0.9", "click buttonOK", "wait 2", "key escape", "wait 2"));
			play.Run(Play.ToMainMenu);
			Assert.Equal(0.3f, play.Static("profile", "f_musicVolume"));
		}
	}
}
