/*
 * Drives whole games through Play command scripts to check saving and loading. Each test writes or
 * produces save files under play.DataPath, then loads them in a later Run that starts from the
 * main menu, so the files must last between runs of the same Play. Assertions read the recorded
 * screen text, the profile's fields and the save files themselves. Horse records are compared
 * through WithoutCounter, which blanks the values that drift with play time, so two saves taken at
 * different moments can still match.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class SaveLoadTests
	{
		/// <summary>
		/// Opens the game menu and saves into the first slot labelled Empty; with no saves yet that
		/// is slot 0, which later checks read as save0.dat.
		/// </summary>
		static string[] SaveToFirstSlot = { "click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2" };

		[Fact]
		public void TheGirlStartsANewFarmInTheStable()
		{
			Play play = new Play();
			play.Run(Play.Then(Play.ToMainMenu, "click New Game", "wait 1", "key escape", "wait 1", "click buttonGirl", "wait 2.5", "wait 6"));
			string[] tips = File.ReadAllLines(Path.Combine(play.DataPath, "qdtsDBunicode_EN.txt")).Where(l => l.StartsWith("LoadingTip_")).Select(l => l.Split('@')[2]).ToArray();
			Assert.Contains(tips, tip => play.After(9).Contains("[label] " + tip));
			Assert.Contains("level: Stable_ios", play.Output);
			Assert.Contains("[label] Your horses live in the stable", play.Last);
			string[] boxes = (string[])play.Static("profile", "horsesProperties");
			Assert.StartsWith("Colt,", boxes[1]);
			// A horse record has 27 comma-separated fields; box 1 holds the new colt, and every
			// later box must be an empty string.
			Assert.Equal(27, boxes[1].Split(',').Length);
			Assert.All(boxes.Skip(2), box => Assert.Equal(string.Empty, box));
			Assert.Equal(1, play.Field("profile", "horseNumber", "profile"));
			Assert.Equal("Girl", play.Static("profile", "s_character"));
			// A new farm is also written to save5.dat, the file AutoSavedSeconds reads.
			Assert.Contains("s_character=Girl", File.ReadAllText(Path.Combine(play.DataPath, "save5.dat")));
		}

		[Fact]
		public void SavingFromTheGameMenuLabelsTheSlotWithPlayTimeAndCharacter()
		{
			Play play = new Play();
			// After one minute of play the slot label reads 00:01, hours then minutes; the second
			// click on Save Game reopens the slot list so the filled slot can be checked.
			play.Run(Play.Then(Play.NewGame, Play.Then(new[] { "wait 60" }, SaveToFirstSlot).Concat(new[] { "click Save Game", "wait 2" }).ToArray()));
			Assert.True(File.Exists(Path.Combine(play.DataPath, "save0.dat")));
			Assert.Contains("[label:buttonEmpty] image:Girl\n[button] 00:01\n[button] Empty\n", play.Last);
			Assert.Contains("[button] Auto (disabled)", play.Last);
		}

		[Fact]
		public void LoadingFromTheTitleAndFromTheGameBringsTheFarmBack()
		{
			Play play = new Play();
			play.Run(Play.Then(Play.NewGame, Play.Then(new[] { "wait 60" }, SaveToFirstSlot)));
			string saved = ((string[])play.Static("profile", "horsesProperties"))[1];

			play.Run(Play.Then(Play.ToMainMenu, "click Load Game", "wait 2"));
			Assert.Contains("[button] 00:01\n[button] Empty (disabled)", play.Last);
			// The second load discards the 100 seconds waited between the two loads, so i_seconds
			// must come back near the 60 that were saved, not 160 or more.
			play.Run(Play.Then(Play.ToMainMenu, "click Load Game", "wait 2", "click 00:01", "wait 6", "wait 100", "click Menu", "wait 2", "click Load Game", "wait 2", "click 00:01", "wait 6"));
			Assert.Contains("level: Stable_ios", play.After(7));
			Assert.Equal(WithoutCounter(saved), WithoutCounter(((string[])play.Static("profile", "horsesProperties"))[1]));
			Assert.Equal(1000, play.Static("profile", "money"));
			Assert.InRange((int)play.Static("profile", "i_seconds"), 60, 90);
		}

		[Fact]
		public void ContinueAfterARestartLoadsTheLastSlot()
		{
			Play play = new Play();
			play.Run(Play.Then(Play.NewGame, Play.Then(new[] { "wait 60" }, SaveToFirstSlot)));
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 6"));
			Assert.Contains("level: Stable_ios", play.Last);
			Assert.Equal("Girl", play.Static("profile", "s_character"));
		}

		/// <summary>A record without what the play time changes: its counter, relax and mood.</summary>
		static string WithoutCounter(string record)
		{
			string[] fields = record.Split(',');
			// Fields 6, 13 and 14 are blanked; in Honey's record that empties the 0 counter and
			// the 5000000 and 9000000 values. Lines of 14 fields or fewer, such as i_seconds=100,
			// pass through unchanged, so the method can be mapped over every line of a save.
			if (fields.Length > 14) fields[6] = fields[13] = fields[14] = string.Empty;
			return string.Join(",", fields);
		}

		static int AutoSavedSeconds(Play play)
		{
			// Substring(10) drops the ten characters of i_seconds=, so the line i_seconds=605
			// gives 605.
			string line = File.ReadAllLines(Path.Combine(play.DataPath, "save5.dat")).First(l => l.StartsWith("i_seconds="));
			return int.Parse(line.Substring(10));
		}

		[Fact]
		public void AutoSaveComesAfterTenMinutesAndOnPause()
		{
			Play play = new Play();
			// Each Run starts a new game. After 500 seconds the ten-minute autosave has not run,
			// so the file still holds 0; 610 seconds passes it and stores about 600; a pause at
			// 100 seconds saves at once.
			play.Run(Play.Then(Play.NewGame, "wait 500"));
			Assert.Equal(0, AutoSavedSeconds(play));
			play.Run(Play.Then(Play.NewGame, "wait 610"));
			Assert.InRange(AutoSavedSeconds(play), 595, 610);
			play.Run(Play.Then(Play.NewGame, "wait 100", "pause"));
			Assert.InRange(AutoSavedSeconds(play), 100, 110);
		}

		[Fact]
		public void ASaveLoadedAndSavedAgainIsTheSameFarm()
		{
			Play play = new Play();
			play.Run(Play.Then(Play.NewGame, Play.Then(new[] { "wait 60" }, SaveToFirstSlot)));
			// Continue loads save0.dat, and the next Empty slot is slot 1, so save1.dat holds the
			// same farm saved again; play-time lines and drifting fields are left out of the
			// comparison.
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 6", "click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2"));
			string[] first = File.ReadAllLines(Path.Combine(play.DataPath, "save0.dat"));
			string[] second = File.ReadAllLines(Path.Combine(play.DataPath, "save1.dat"));
			Assert.Equal(first.Where(l => !l.StartsWith("i_seconds=")).Select(WithoutCounter), second.Where(l => !l.StartsWith("i_seconds=")).Select(WithoutCounter));
		}

		[Fact]
		public void ASaveOfWholeHoursCanBeLoaded()
		{
			Play play = new Play();
			play.Run(Play.Then(Play.NewGame, Play.Then(new[] { "wait 60" }, SaveToFirstSlot)));
			string file = Path.Combine(play.DataPath, "save0.dat");
			// i_seconds=3600 is exactly one hour, which the slot label must show as 01:00.
			File.WriteAllLines(file, File.ReadAllLines(file).Select(l => l.StartsWith("i_seconds=") ? "i_seconds=3600" : l));
			play.Run(Play.Then(Play.ToMainMenu, "click Load Game", "wait 2"));
			Assert.Contains("[button] 01:00\n", play.Last);
		}
	}
}
