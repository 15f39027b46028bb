/*
 * Runs the corral trainings from a save that SavedInTheCorral writes with one horse, Honey, at a
 * chosen horse level and corral level. InCorral continues that save and dismisses the opening
 * pages, and Start picks a training, accepts it and clears its pages. Rider turns a command list
 * into a function that answers each new output with a next command, so a run on the obstacle track
 * can react to the screen. Results are read from Honey's record: field 4 where the horse is, 13
 * its relax, and 15 to 19 its stats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class TrainingTests
	{
		static readonly string[] InCorral = Play.Then(Play.ToMainMenu, "click Continue", "wait 8", "click Next", "click Next", "click Next", "click Close", "wait 1");

		static Play SavedInTheCorral(int level, int corralLevel)
		{
			Play play = new Play();
			// Field 11 carries the horse's level, and the second entry of levels is the corral's
			// level.
			string horse = "Horse,Superhorse01,Honey,Colt01,Stable,500,0,GENE-AD-BC-AC-BC-DG-AC;Blotter00;Feeder00,,0,0," + level + ",0,5000000,9000000,10,10,10,10,10,0,0,10,0,,,Superhorse00Diff01";
			File.WriteAllLines(Path.Combine(play.DataPath, "save0.dat"), new[] { "i_seconds=100", "s_character=Girl", "currentBuilding=Corral", "money=1000", "s_season=Summer", "s_weather=Sunny",
				"levels=1," + corralLevel + ",1,1,1,1", "boxes=1,1,1", "horse1=" + horse });
			return play;
		}

		static string[] Start(string training)
		{
			// Touches the training, accepts it with OK, waits for the training scene and closes
			// its pages.
			return new[] { "touch " + training, "wait 1", "click buttonOK", "wait 8", "click Next", "click Next", "click Close" };
		}

		static string[] Honey(Play play) { return ((string[])play.Static("profile", "horsesProperties"))[1].Split(','); }

		[Fact]
		public void TheCorralOffersTheTrainingOfTheHorsesLevelCappedByTheCorralsAndApplyStartsIt()
		{
			// A level-2 horse in a level-1 corral is offered Cross-country I; with a level-2
			// corral the same horse gets II, so the lower of the two levels decides.
			Play play = SavedInTheCorral(2, 1);
			play.Run(Play.Then(InCorral, Start("TrainingB")));
			Assert.Contains("[label] Training - Cross-country I\n", play.Output);
			Assert.Contains("level: Training_ios", play.Output);
			Assert.Equal("TrainingB01", play.Static("profile", "currentTraining"));
			Assert.Equal("TrainingB01", Honey(play)[4]);
			play = SavedInTheCorral(2, 2);
			play.Run(Play.Then(InCorral, "touch TrainingB", "wait 1"));
			Assert.Contains("[label] Training - Cross-country II", play.Last);
		}

		/// <summary>
		/// Takes the text after "  at " on the looked-at object's line and parses its third number
		/// as the z position, in invariant culture so that a comma decimal separator does not break
		/// parsing.
		/// </summary>
		static float Z(string look) { string[] at = look.Substring(look.IndexOf("  at ") + 5).Split('\n')[0].Split(' '); return float.Parse(at[2], System.Globalization.CultureInfo.InvariantCulture); }

		/// <summary>A player on the obstacle track: watching the next arrow and the horse's run, pressing the arrow's key when the horse is at it
		/// (or that far past it).</summary>
		static Func<string, string> Rider(string[] first, float past = -0.8f)
		{
			// The given commands run first, one per call, before the rider reacts to the track.
			Queue<string> plan = new Queue<string>(first);
			string icon = null;
			bool done = false;
			return output =>
			{
				if (plan.Count > 0) return plan.Dequeue();
				string last = output.Substring(output.LastIndexOf("\n> ") + 1);
				// Once the result has been handled and the queued commands are spent, every call
				// returns null.
				if (done) return null;
				// The icon's text is kept so that the next look at the horse can be compared with
				// it.
				if (last.StartsWith("> look Icon")) { icon = last; return "look NowObject"; }
				// The rider presses a key once the horse's z reaches the icon's z plus past: with
				// the default -0.8 and an icon at z 10, it presses when the horse is at 9.2 or
				// more. The key is the word after " in " on the icon's line, lowercased.
				if (last.StartsWith("> look NowObject") && icon.Contains("Icon: active") && Z(last) >= Z(icon) + past)
					return "key " + icon.Substring(icon.IndexOf(" in ") + 4).Split('\n')[0].ToLowerInvariant();
				// A screen with an OK button and a percentage is the result: the rider waits,
				// confirms, waits for the way back and then stops.
				if (last.Contains("[button:buttonOK]") && last.Contains(" %")) { done = true; foreach (string c in new[] { "wait 3", "click buttonOK", "wait 12" }) plan.Enqueue(c); return plan.Dequeue(); }
				// Otherwise the rider alternates a look at the icon and a look at the horse, with
				// 0.0333 seconds of play after each look at the horse.
				return last.StartsWith("> look NowObject") ? "wait 0.0333" : "look Icon";
			};
		}

		[Fact]
		public void AGoodRunOnTheTrackRaisesTheHorsesStatsByTheTrainingsFactors()
		{
			Play play = SavedInTheCorral(1, 1);
			play.Run(Rider(Play.Then(InCorral, Start("TrainingA"))));
			Assert.Contains("level: Corral_ios", play.Output);
			string[] honey = Honey(play);
			Assert.Equal("Stable", honey[4]);
			// Fields 15 and 17 must rise above their starting 10.
			Assert.True(int.Parse(honey[15]) > 10 && int.Parse(honey[17]) > 10);
			play = SavedInTheCorral(1, 1);
			// With past at 1.85, each press comes well after the horse has passed the arrow, which
			// the track must call Late.
			play.Run(Rider(Play.Then(InCorral, Start("TrainingA")), 1.85f));
			Assert.Contains("[label] Late", play.Output);
			Assert.Contains("level: Corral_ios", play.Output);
		}

		[Fact]
		public void APoorRunEndsWithItsResultAndTheHorseBackHomeWithTheCoinsMetOnTheTrack()
		{
			Play play = SavedInTheCorral(1, 1);
			// No keys for 150 seconds give 0 %: stats stay at 10, relax drops from 5000000 to
			// between 3800000 and 4000000, and coins met on the track add gold and a Metal03 item.
			play.Run(Play.Then(InCorral, Play.Then(Start("TrainingA"), "wait 150", "click buttonOK", "wait 40")));
			Assert.Contains("[label] 0 %", play.Output);
			Assert.Contains("level: Corral_ios", play.Last);
			string[] honey = Honey(play);
			Assert.Equal("Stable", honey[4]);
			Assert.Equal(new[] { "10", "10", "10", "10", "10" }, honey.Skip(15).Take(5));
			Assert.InRange(int.Parse(honey[13]), 3800000, 4000000);
			Assert.True((int)play.Static("profile", "money") > 1000);
			Assert.Contains((string[])play.Field("profile", "s_itemInventory", "profile"), i => i.Split(',')[2] == "Metal03");
		}

		[Fact]
		public void QuittingAsksFirstAndLeavesTheHorseAsItWas()
		{
			Play play = SavedInTheCorral(1, 1);
			// Escape asks first; No keeps the training going, and only the second escape with Yes
			// quits. The time scale must be back at 1, and relax loses at most 100000.
			play.Run(Play.Then(InCorral, Play.Then(Start("TrainingC"), "wait 12", "key escape", "click No", "wait 2", "key escape", "click Yes", "wait 10")));
			Assert.Contains("[label] Do you want to quit the training? Your horse learns nothing from it.", play.Output);
			Assert.Contains("level: Corral_ios", play.Last);
			string[] honey = Honey(play);
			Assert.Equal("Stable", honey[4]);
			Assert.Equal(new[] { "10", "10", "10", "10", "10" }, honey.Skip(15).Take(5));
			Assert.InRange(int.Parse(honey[13]), 4900000, 5000000);
			Assert.Equal(1f, play.Static("UnityEngine.Time", "timeScale"));
		}

		[Fact]
		public void ARhythmRunLetFallEndsWithItsResult()
		{
			Play play = SavedInTheCorral(1, 1);
			// Forty waits of 2 seconds, 80 seconds with no input, let the rhythm run end on its
			// own.
			play.Run(Play.Then(InCorral, Play.Then(Start("TrainingD"), Enumerable.Repeat("wait 2", 40).ToArray())));
			Assert.Contains("[label] 0 %", play.Output);
			Assert.Contains("level: Corral_ios", play.Output);
			Assert.Equal("Stable", Honey(play)[4]);
		}
	}
}
