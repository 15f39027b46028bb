/*
 * These tests drive the game's mortar and anvil shops through scripted Play runs and check money,
 * stock, horse stats and known recipes afterwards. Each test first writes a save file with
 * SavedIn, then runs Inside to load it, then adds its own steps. PutIn and Arrows build those
 * steps, and Then joins them in order. Pieces, Items and the Static and Field reads inspect the
 * profile after a run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class WorkshopTests
	{
		/// <summary>
		/// Save record of the one horse; Items reads its eighth comma-separated field back after
		/// the run.
		/// </summary>
		static readonly string Honey = "Horse,Superhorse01,Honey,Colt01,Stable,500,0,GENE-AD-BC-AC-BC-DG-AC;Blotter00;Feeder00,,0,0,1,0,5000000,9000000,10,10,10,10,10,0,0,10,0,,,Superhorse00Diff01";
		/// <summary>
		/// Loads the save from the main menu with Continue and clicks through the intro dialogs, so
		/// every test starts standing in the saved building.
		/// </summary>
		static readonly string[] Inside = Play.Then(Play.ToMainMenu, "click Continue", "wait 8", "click Next", "click Next", "click Next", "click Close", "wait 1");

		/// <summary>A game saved in the Granary or the Blacksmith, with one horse and one piece of each herb and metal in stock.</summary>
		static Play SavedIn(string building, int money, params string[] more)
		{
			// Created first because DataPath gives the folder where the save must be written.
			Play play = new Play();
			List<string> lines = new List<string> { "i_seconds=100", "s_character=Girl", "currentBuilding=" + building, "money=" + money, "s_season=Summer", "s_weather=Sunny", "levels=1,1,1,1,1,1", "boxes=1,1,1", "horse1=" + Honey };
			// Copies every Herb and Metal line of items.txt into the inventory, so each ingredient
			// has one piece unless more adds another.
			lines.AddRange(File.ReadAllLines(Path.Combine(play.DataPath, "items.txt")).Where(l => l.StartsWith("Herb,") || l.StartsWith("Metal,")).Select(l => "inventory=" + l));
			lines.AddRange(more);
			// Must be written before Run, because Inside loads this file through Continue.
			File.WriteAllLines(Path.Combine(play.DataPath, "save0.dat"), lines);
			return play;
		}

		/// <summary>Opens the shop of the mortar or the anvil and puts three ingredients in, each clicked by the picture the player sees:
		/// when the last piece of one is taken, the next slides under the mouse and glows.</summary>
		static string[] PutIn(string maker, string first, string second, string third)
		{
			// With one piece per ingredient, buying Herb01 empties its slot, so Herb02 slides
			// under the mouse and must be clicked by its _on picture. With two pieces in stock,
			// all three stay _off.
			return new[] { "touch " + maker, "wait 1", "click Close", "wait 1", "click " + first, "wait 1", "click " + second, "wait 1", "click " + third };
		}

		/// <summary>The four arrows of a level-1 recipe, each met with the arrow keys as it crosses the mark, or let fall; then the result.</summary>
		static string[] Arrows(bool hit)
		{
			List<string> c = new List<string> { "wait 7" };
			// The same four-key press is sent for every arrow, whatever its direction, about 3.967
			// seconds apart. A miss just waits 4 seconds, so the arrows fall.
			for (int i = 0; i < 4; i++) c.AddRange(hit ? new[] { "key left+right+up+down", "wait 3.967" } : new[] { "wait 4" });
			c.AddRange(new[] { "wait 3", "click buttonOK", "wait 3" });
			return c.ToArray();
		}

		/// <summary>
		/// Counts the inventory entries whose third comma-separated field equals the item name.
		/// </summary>
		static int Pieces(Play play, string name) { return ((string[])play.Field("profile", "s_itemInventory", "profile")).Count(i => i.Split(',')[2] == name); }

		/// <summary>
		/// Reads the eighth field of the second entry of horsesProperties, which is where the tests
		/// look for an attached item such as ";Potion01".
		/// </summary>
		static string Items(Play play) { return ((string[])play.Static("profile", "horsesProperties"))[1].Split(',')[7]; }

		[Fact]
		public void HerbsAndMetalsArePaidAndLeaveTheStock()
		{
			Play play = SavedIn("Granary", 1000);
			// Herb05 costs 35, so 1000 leaves 965, and its only piece leaves the stock.
			play.Run(Play.Then(Inside, "touch Mortar", "wait 1", "click Close", "wait 1", "click Herb05_icon_off", "wait 1"));
			Assert.Equal(1000 - 35, play.Static("profile", "money"));
			Assert.Equal(0, Pieces(play, "Herb05"));
			play = SavedIn("Blacksmith", 1000);
			play.Run(Play.Then(Inside, "touch Anvil", "wait 1", "click Close", "wait 1", "click Metal04_icon_off", "wait 1"));
			Assert.Equal(1000 - 50, play.Static("profile", "money"));
			Assert.Equal(0, Pieces(play, "Metal04"));

			// Adds a second Herb09, so one piece is still left after it is put in the mortar. The
			// last output must then name no herb once buttonEmpty #10 is clicked.
			play = SavedIn("Granary", 1000, File.ReadAllLines(Path.Combine(new Play().DataPath, "items.txt")).Where(l => l.StartsWith("Herb,,Herb09,")).Select(l => "inventory=" + l).ToArray());
			play.Run(Play.Then(Inside, "touch Mortar", "wait 1", "click Close", "wait 1", "click Herb09_icon_off", "wait 1", "click buttonEmpty #10", "wait 1"));
			Assert.DoesNotContain("Herb", play.Last);
		}

		[Fact]
		public void AnIngredientTheMoneyNoLongerCoversAfterAPurchaseIsRefused()
		{
			Play play = SavedIn("Blacksmith", 200);
			// Metal08 and Metal06 cost 90 and 70 and leave 40, which does not cover Metal09, so
			// its piece stays in stock.
			play.Run(Play.Then(Inside, "touch Anvil", "wait 1", "click Close", "wait 1", "click Metal08_icon_off", "wait 1", "click Metal06_icon_off", "wait 1", "click Metal09_icon_off", "wait 1"));
			Assert.Contains("[label] You do not have enough gold.", play.Last);
			Assert.Equal(200 - 90 - 70, play.Static("profile", "money"));
			Assert.Equal(1, Pieces(play, "Metal09"));
		}

		[Fact]
		public void AGoodRoundMakesThePotionThatGivesTheHorseItsBonusAndItHoldsAfterASave()
		{
			Play play = SavedIn("Granary", 1000);
			play.Run(Play.Then(Inside, Play.Then(PutIn("Mortar", "Herb01_icon_off", "Herb02_icon_on", "Herb03_icon_on"), Play.Then(Arrows(true), "click buttonOK", "wait 1", "click Close",
				"touch Mortar", "touch Head", "wait 1", "click Honey", "wait 1", "click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2"))));
			Assert.Contains("[label] 100 %", play.Output);
			Assert.Contains(";Potion01", Items(play));
			Assert.Contains("[label] Strength: 20/100 / Speed: 10/100 / Stamina: 20/100 / ", play.Output);
			// 1000 - 15 - 20 - 25 = 940, the three herbs paid once. The reload from the save must
			// keep both this money and the potion.
			Assert.Equal(1000 - 15 - 20 - 25, play.Static("profile", "money"));
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 8"));
			Assert.Contains(";Potion01", Items(play));
			Assert.Equal(940, play.Static("profile", "money"));
		}

		[Fact]
		public void ABadRoundRefundsEvenAfterAGoodOneAndAWrongRecipeLosesTheHerbs()
		{
			// Misses every arrow, so the round fails.
			string[] bad = Play.Then(Play.Then(PutIn("Mortar", "Herb01_icon_off", "Herb02_icon_on", "Herb03_icon_on"), Arrows(false)), "click buttonOK", "wait 1");
			Play play = SavedIn("Granary", 1000);
			play.Run(Play.Then(Inside, bad));
			Assert.Contains("[label] It did not work out this time. You get your gold and your ingredients back.", play.Output);
			Assert.Equal(1000, play.Static("profile", "money"));
			Assert.Equal(1, Pieces(play, "Herb02"));

			// Adds a second piece of each herb, so the good round leaves one of each for the bad
			// round that follows.
			play = SavedIn("Granary", 1000, File.ReadAllLines(Path.Combine(new Play().DataPath, "items.txt")).Where(l => l.StartsWith("Herb,")).Select(l => "inventory=" + l).ToArray());
			string[] good = Play.Then(Play.Then(PutIn("Mortar", "Herb01_icon_off", "Herb02_icon_off", "Herb03_icon_off"), Arrows(true)), "click buttonOK", "wait 1", "click Close", "touch Mortar", "touch Head", "wait 1");
			play.Run(Play.Then(Inside, good).Concat(bad).ToArray());
			// The bad round refunds only its own 60, so the good round's 940 stands and one Herb02
			// is back.
			Assert.Equal(1000 - 15 - 20 - 25, play.Static("profile", "money"));
			Assert.Equal(1, Pieces(play, "Herb02"));

			play = SavedIn("Granary", 1000);
			// Herb04 does not fit, so no arrows come. All 65 gold is kept by the shop and Herb02
			// is gone.
			play.Run(Play.Then(Inside, Play.Then(PutIn("Mortar", "Herb01_icon_off", "Herb02_icon_on", "Herb04_icon_off"), "wait 8", "click buttonOK", "wait 1")));
			Assert.Contains("[label] These ingredients do not go together. They are lost.", play.Output);
			Assert.Equal(1000 - 15 - 20 - 30, play.Static("profile", "money"));
			Assert.Equal(0, Pieces(play, "Herb02"));
		}

		[Fact]
		public void AForgedHorseshoeFitsOnAHoofAndGivesItsBonus()
		{
			Play play = SavedIn("Blacksmith", 1000);
			play.Run(Play.Then(Inside, Play.Then(PutIn("Anvil", "Metal01_icon_off", "Metal02_icon_on", "Metal03_icon_on"), Play.Then(Arrows(true), "click buttonOK", "wait 1", "click Close",
				"touch HorseShoe", "touch LFootBone2", "wait 1", "click Honey", "wait 1"))));
			Assert.Contains(";Shoe01", Items(play));
			Assert.Contains("[label] Dexterity: 20/100 / Reflexes: 15/100 / Intelligence: 10/100 / ", play.Output);
			Assert.Equal(1000 - 20 - 30 - 40, play.Static("profile", "money"));
		}

		[Fact]
		public void ARecipeBoughtInTheBookIsKnownAfterASaveAndTooLittleGoldLeavesItUnknown()
		{
			Play play = SavedIn("Blacksmith", 1000);
			play.Run(Play.Then(Inside, "touch Book", "wait 3", "click buttonOK", "wait 1", "click buttonCancel", "wait 4", "click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2"));
			Assert.Contains("[label] 240 Gold", play.Output);
			Assert.Contains("[label] A horseshoe for speed and dexterity.", play.Output);
			// The recipe costs 240, so 1000 leaves 760.
			Assert.Equal(760, play.Static("profile", "money"));
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 8"));
			// Joined with ";" but showing only commas, so exactly one recipe entry is known after
			// the reload.
			Assert.Equal("Metal01,Metal02,Metal03,Shoe01", string.Join(";", ((System.Collections.IEnumerable)play.Field("profile", "s_goodMixtures", "profile")).Cast<object>()));

			play = SavedIn("Blacksmith", 100);
			// 100 is below 240, so the purchase is refused, the money stays and no recipe is
			// learned.
			play.Run(Play.Then(Inside, "touch Book", "wait 3", "click buttonOK", "wait 3"));
			Assert.Contains("[label] You do not have enough gold.", play.Last);
			Assert.Equal(100, play.Static("profile", "money"));
			Assert.Empty(((System.Collections.IEnumerable)play.Field("profile", "s_goodMixtures", "profile")).Cast<object>());
		}
	}
}
