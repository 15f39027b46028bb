/*
 * Drives the game through the host with scripted player commands around the gate building. It
 * covers sending a horse to a derby or quest, the multiplayer entrance, trophies, the farm's
 * clover and horses coming back from away. Each test builds a save with SavedAtTheGate or
 * FarmTests.Saved, whose horse records come from Away. It then plays commands through Play.Run and
 * reads the printed output and the profile's static fields. When time must pass in the saved
 * world, a test saves and runs again on the same data folder with Continue.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class GateTests
	{
		/// <summary>
		/// Builds one comma-separated horse record, counting fields from 0: name goes to field 2,
		/// where to 4, gold to 5, counter to 6 and result to 24. This is why tests read
		/// Split(',')[4] for where a horse is and [24] for its derby place. Field 7 is a semicolon
		/// list of the genes followed by items, and field 8 is empty.
		/// </summary>
		static string Away(string name, string where, int counter, string gold, string result)
		{
			return "Horse,Superhorse01," + name + ",Colt01," + where + "," + gold + "," + counter + ",GENE-AD-BC-AC-BC-DG-AC;Blotter00,,0,0,1,0,5000000,9000000,10,10,10,10,10,0,0,10,0," + result + ",,Superhorse00Diff01";
		}

		/// <summary>
		/// Continues the saved game, clicks through the screens that follow and waits 3 seconds;
		/// MultiTests and RaceTests build on it too.
		/// </summary>
		internal static readonly string[] AtTheGate = Play.Then(Play.ToMainMenu, "click Continue", "wait 8", "click Next", "click Close", "wait 3");

		/// <summary>
		/// Opens the game menu and saves into the slot labelled Empty, so that a later Run's
		/// Continue picks this state up.
		/// </summary>
		static readonly string[] Save = { "click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2" };

		/// <summary>
		/// A save standing in the given building with one horse, Honey, in the Stable; extra
		/// key=value entries such as crystals=5 are appended after these defaults.
		/// </summary>
		internal static Play SavedAtTheGate(string building, params string[] more)
		{
			return FarmTests.Saved(new[] { "i_seconds=100", "s_character=Girl", "currentBuilding=" + building, "money=1000", "s_season=Summer", "s_weather=Sunny", "levels=1,1,1,1,1,1", "boxes=1,2,1",
				"horse1=" + Away("Honey", "Stable", 0, "500", "") }.Concat(more).ToArray());
		}

		[Fact]
		public void ADerbyShowsItsRaceAndPlaceAndTheHorseComesBackWithItsPrize()
		{
			Play play = SavedAtTheGate("Gate");
			// Twenty-four waits of 5 seconds give the derby 120 seconds before the game is saved.
			play.Run(Play.Then(AtTheGate, Play.Then(new[] { "touch Derby", "wait 1", "click buttonOK" }, Enumerable.Repeat("wait 5", 24).Concat(Save).ToArray())));
			Assert.Contains("[label] Derby - Trotting derby I\n[label] A trotting race against nine rivals. / Honey / ", play.Output);
			Assert.Contains("[label] The trotting derby is on: Honey is running.", play.Output);
			Assert.Contains("[label] 1. place: ", play.Output);
			// Box 1 is Honey; field 4 reads Trottle01 while she is away at the derby, and field 24
			// begins with her place before a semicolon.
			string[] honey = ((string[])play.Static("profile", "horsesProperties"))[1].Split(',');
			Assert.Equal("Trottle01", honey[4]);
			int place = int.Parse(honey[24].Split(';')[0]);
			// The second Run continues the save and waits 320 seconds, so the horse can return.
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 8", "wait 300", "wait 20"));
			honey = ((string[])play.Static("profile", "horsesProperties"))[1].Split(',');
			Assert.Equal("Stable", honey[4]);
			Assert.Equal(place.ToString(), honey[24].Split(';')[0]);
			// Places 1 to 3 pay 300, 200 and 100 on top of the starting 1000, so place 2 expects
			// 1200; any lower place leaves 1000.
			Assert.Equal(1000 + (place <= 3 ? new[] { 300, 200, 100 }[place - 1] : 0), play.Static("profile", "money"));
		}

		[Fact]
		public void AQuestTakesTheHorseAwayAndBringsItBackWithGoldAndGift()
		{
			Play play = SavedAtTheGate("Gate");
			play.Run(Play.Then(AtTheGate, Play.Then(new[] { "touch Quest", "wait 1", "click buttonOK", "wait 5" }, Save)));
			Assert.Equal("Quest01", ((string[])play.Static("profile", "horsesProperties"))[1].Split(',')[4]);
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 8", "wait 300", "wait 20"));
			Assert.Equal("Stable", ((string[])play.Static("profile", "horsesProperties"))[1].Split(',')[4]);
			// The quest's return is expected to bring the money from 1000 to 1150 and to add an
			// inventory item whose field 2 is Herb05.
			Assert.Equal(1150, play.Static("profile", "money"));
			Assert.Contains(((string[])play.Field("profile", "s_itemInventory", "profile")), i => i.Split(',')[2] == "Herb05");
		}

		[Fact]
		public void TheMultiplayerDerbyNeedsTheGateOpenAndTakesTheHorsesType()
		{
			Play play = SavedAtTheGate("Gate");
			play.Run(Play.Then(AtTheGate, "touch DerbyMulti", "wait 1"));
			Assert.Contains("[label] The gate to the great race opens when you have found all five magic crystals.", play.Last);
			// Without crystals, DerbyMulti only shows the message; the same save with crystals=5
			// loads MultiRace2 and writes the horse type into the first file found anywhere under
			// the persistent folder.
			play = SavedAtTheGate("Gate", "crystals=5");
			play.Run(Play.Then(AtTheGate, "touch DerbyMulti", "wait 3"));
			Assert.Contains("level: MultiRace2", play.Output);
			Assert.Contains("PlayerHorseType", File.ReadAllText(Directory.GetFiles(play.PersistentPath, "*", SearchOption.AllDirectories).First()));
		}

		[Fact]
		public void ATrophyWonShowsOnItsHookWithItsTooltip()
		{
			Play play = SavedAtTheGate("Stable");
			// Appends TrottleTrophy01 to the item list in Honey's field 7, directly in save0.dat,
			// so the continued game has a won trophy to hang.
			string saved = File.ReadAllText(Path.Combine(play.DataPath, "save0.dat")).Replace(";Blotter00,", ";Blotter00;TrottleTrophy01,");
			File.WriteAllText(Path.Combine(play.DataPath, "save0.dat"), saved);
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 8", "click Next", "click Next", "click Close", "wait 1", "hover TrophyItem 1"));
			Assert.Contains("[label] Trotting trophy", play.Last);
		}

		[Fact]
		public void ACloverCaughtOnTheFarmMovesTheHorseOnePlaceUpInTheNextDerby()
		{
			Play play = SavedAtTheGate("Farm");
			Queue<string> plan = new Queue<string>(FarmTests.ToFarm);
			bool caught = false;
			int steps = 0;
			// The callback first drains plan, then alternates a one-second wait with touching the
			// clover leaf until the clover label appears, giving up after 800 calls (400 touches).
			play.Run(output =>
			{
				if (plan.Count > 0) return plan.Dequeue();
				// Once the clover is caught and the queued commands have run out, null ends the
				// play.
				if (caught) return null;
				if (output.Contains("[label] Four-leaf clover"))
				{
					caught = true;
					// Queues the walk through the gate into a derby plus 120 seconds of racing;
					// the click returned below closes the clover popup first.
					foreach (string c in Play.Then(new[] { "touch GateCollider", "click Close", "click buttonEnter", "wait 8", "click Next", "click Close", "wait 3", "touch Derby", "wait 1", "click buttonOK" }, Enumerable.Repeat("wait 5", 24).ToArray()))
						plan.Enqueue(c);
					return "click Close";
				}
				return ++steps > 800 ? null : steps % 2 == 0 ? "touch CloverLeaf" : "wait 1";
			});
			// b_clover false shows the clover was spent in the derby; the test accepts place 1 in
			// place of the help message.
			Assert.False((bool)play.Static("profile", "b_clover"));
			Assert.Contains("level: Gate_ios", play.Output);
			string place = ((string[])play.Static("profile", "horsesProperties"))[1].Split(',')[24].Split(';')[0];
			Assert.True(place == "1" || play.Output.Contains("[label] The lucky clover helps Honey one place forward!"));
		}

		[Fact]
		public void AnIllHorseShowsItsHealingInTheStable()
		{
			// Replacing ",,0,0,1," sets Honey's field 8 to Fever and field 9 to 30, leaving the
			// other fields as Away built them.
			Play play = FarmTests.Saved("i_seconds=100", "s_character=Girl", "currentBuilding=Stable", "money=1000", "levels=1,1,1,1,1,1", "boxes=1,1,1", "horse1=" + Away("Honey", "Stable", 0, "0", "").Replace(",,0,0,1,", ",Fever,30,0,1,"));
			// Thirty seconds must be enough for the illness to heal: the healing effect shows, and
			// field 8 is emptied again.
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 8", "look HorseHealingFX(Clone)", "wait 30"));
			Assert.Contains("HorseHealingFX(Clone): active", play.Output);
			Assert.Equal(string.Empty, ((string[])play.Static("profile", "horsesProperties"))[1].Split(',')[8]);
		}

		[Fact]
		public void HorsesAwayComeBackWithPrizeTrophyGiftCrystalOrIllnessAndAQuestMayKeepAHorse()
		{
			// Four horses are away with counter 3 and Flash with 500; boxes=5,5,1 leaves room for
			// them. Honey carries 300 gold and place 1, and Dusty carries the result Immune.
			Play play = FarmTests.Saved("i_seconds=100", "s_character=Girl", "currentBuilding=Farm", "money=1000", "s_season=Summer", "s_weather=Sunny", "levels=1,1,1,1,1,1", "boxes=5,5,1",
				"horse1=" + Away("Honey", "Trottle01", 3, "300", "1;"), "horse2=" + Away("Storm", "Quest04", 3, "0", ""), "horse3=" + Away("Ginger", "Quest05", 3, "0", ""),
				"horse4=" + Away("Dusty", "Quest02", 3, "0", "Immune"), "horse5=" + Away("Flash", "Trottle02", 500, "0", "4;"));
			play.Run(Play.Then(FarmTests.ToFarm.Concat(Enumerable.Repeat("wait 2", 30)).ToArray(), "click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2"));
			string[] boxes = (string[])play.Static("profile", "horsesProperties");
			// Starting 1000 plus Honey's 300, and the 450 and 250 the test expects from the other
			// returns.
			Assert.Equal(1000 + 300 + 450 + 250, play.Static("profile", "money"));
			// Once Honey is back, her gold and counter are reset to 0.
			Assert.StartsWith("Horse,Superhorse01,Honey,Colt01,Stable,0,0,", boxes[1]);
			Assert.Contains(";TrottleTrophy01", boxes[1]);
			Assert.Equal(new[] { "Stable", "Fever" }, new[] { boxes[2].Split(',')[4], boxes[2].Split(',')[8] });
			// Storm returns ill, with field 9 between 150 and 239.
			Assert.InRange(int.Parse(boxes[2].Split(',')[9]), 150, 239);
			// Ginger's box is emptied and the horse count drops to 4, with the leaving message
			// printed.
			Assert.Equal(string.Empty, boxes[3]);
			Assert.Equal(4, play.Field("profile", "horseNumber", "profile"));
			Assert.Equal(string.Empty, boxes[4].Split(',')[8]);
			Assert.Contains(((string[])play.Field("profile", "s_itemInventory", "profile")), i => i.Split(',')[2] == "Metal04");
			Assert.Equal(1, play.Field("profile", "i_crystals", "profile"));
			Assert.Contains("[label] Ginger has left the farm for good.", play.Output);

			// A second Run waits 240 seconds in the saved game. Flash is still away with its
			// counter between 100 and 250, and Storm's fever is gone.
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 6", "look Stone(Clone)", "wait 240"));
			Assert.Contains("Stone(Clone): active", play.Output);
			boxes = (string[])play.Static("profile", "horsesProperties");
			Assert.Equal("Trottle02", boxes[5].Split(',')[4]);
			Assert.InRange(int.Parse(boxes[5].Split(',')[6]), 100, 250);
			Assert.Equal(string.Empty, boxes[2].Split(',')[8]);
		}
	}
}
