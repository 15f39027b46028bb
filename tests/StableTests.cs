/*
 * Exercises the stable: browsing boxes, buying colts and equipment, grooming, feeding, breeding,
 * and the drift of relax and mood. SavedInTheStable writes save0.dat with the chosen money, box
 * count and horse records plus the stable's level-1 stock from items.txt. InStable continues that
 * save and clears the opening pages. Checks read horse records back from horsesProperties, where
 * index 1 is the first box. Fields are picked by position: 4 is where the horse is, 7 the gene and
 * item list, 11 the level, 13 and 14 relax and mood, and 25 the breeding mark.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class StableTests
	{
		/// <summary>
		/// Ten starting items at grade 00, appended after the gene code in field 7 and separated by
		/// semicolons.
		/// </summary>
		const string Tack = "Blotter00;Feeder00;Bucket00;Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00";
		/// <summary>
		/// Honey is level 1 with relax 5000000, mood 9000000 and every stat 10; Storm has other
		/// genes, level 2, lower relax and mood and higher stats.
		/// </summary>
		static readonly string Honey = "Horse,Superhorse01,Honey,Colt01,Stable,500,0,GENE-AD-BC-AC-BC-DG-AC;" + Tack + ",,0,0,1,0,5000000,9000000,10,10,10,10,10,0,0,10,0,,,Superhorse00Diff01";
		static readonly string Storm = "Horse,Superhorse02,Storm,Colt01,Stable,500,0,GENE-BB-CC-AC-BC-DG-AC;" + Tack + ",,0,0,2,0,4000000,8500000,150,120,110,100,90,0,0,30,0,,,Superhorse00Diff02";
		static readonly string[] InStable = Play.Then(Play.ToMainMenu, "click Continue", "wait 8", "click Next", "click Next", "click Close", "wait 1");

		/// <summary>A game saved in the Stable: the money, the boxes, the horses, and the Stable's stock at level 1.</summary>
		static Play SavedInTheStable(int money, int boxes, params string[] horses)
		{
			Play play = new Play();
			// The boxes line holds the horse count, the number of boxes and 1; two horses in three
			// boxes give boxes=2,3,1, which leaves box 3 empty.
			List<string> lines = new List<string> { "i_seconds=100", "s_character=Girl", "currentBuilding=Stable", "money=" + money, "s_season=Summer", "s_weather=Sunny", "levels=1,1,1,1,1,1", "boxes=" + horses.Length + "," + boxes + ",1" };
			for (int i = 0; i < horses.Length; i++) lines.Add("horse" + (i + 1) + "=" + horses[i]);
			// Stock lines are the items.txt rows whose fifth column is Stable and whose twelfth
			// column is 1, each saved as an inventory= line.
			lines.AddRange(File.ReadAllLines(Path.Combine(play.DataPath, "items.txt")).Where(l => l.Split(',')[4] == "Stable" && l.Split(',')[11] == "1").Select(l => "inventory=" + l));
			File.WriteAllLines(Path.Combine(play.DataPath, "save0.dat"), lines);
			return play;
		}

		static string[] Horses(Play play) { return (string[])play.Static("profile", "horsesProperties"); }

		/// <summary>
		/// Parses field idx of a record as an int; the tests use it for relax (13) and mood (14).
		/// </summary>
		static int Field(string horse, int idx) { return int.Parse(horse.Split(',')[idx]); }

		[Fact]
		public void BrowsingShowsEachHorseWithItsBarsAnAwayHorseItsClockAndAnEmptyBoxTheColtShop()
		{
			// Storm is moved to Quest01 with 300 in field 6 so that it shows a clock. Ginger takes
			// Honey's record with relax 10000000 and mood 2000000. With four boxes, the last box
			// is empty.
			Play play = SavedInTheStable(5000, 4, Honey, Storm.Replace(",Stable,500,0,", ",Quest01,500,300,"), Honey.Replace("Honey", "Ginger").Replace(",5000000,9000000,", ",10000000,2000000,"));
			play.Run(Play.Then(InStable, "click Honey", "wait 1", "click buttonNext", "wait 3", "click buttonNext", "wait 3", "click buttonNext", "wait 3"));
			// Honey's 5000000 and 9000000 draw bars 158 and 88 wide; Ginger's 10000000 and 2000000
			// draw bars 35 and 176 wide.
			Assert.Contains("[label] Honey\n[texture] OrangeBar 158x16\n[texture] CyanBar 88x16", play.After(9));
			Assert.Contains("[label] Strength: 10/100 / Speed: 10/100 / Stamina: 10/100 / ", play.After(11));
			Assert.Contains("image:ClockBody", play.After(13));
			Assert.Contains("[label] Ginger\n[texture] OrangeBar 35x16\n[texture] CyanBar 176x16", play.After(15));
			Assert.Contains("[toggle:toggleBuyColt] = off", play.Last);

			play = SavedInTheStable(5000, 2, Honey, Storm);
			// Twelve looks half a second apart give the wings' animation time to start; only the
			// output from the first look onward is searched.
			play.Run(Play.Then(InStable, Play.Then(new[] { "click buttonNext", "wait 3" }, Enumerable.Repeat(new[] { "wait 0.5", "look PegasusWings(Clone)" }, 12).SelectMany(c => c).ToArray())));
			Assert.Contains("  animation ", play.Output.Substring(play.Output.IndexOf("> look PegasusWings")));
		}

		[Fact]
		public void AColtBoughtForTheEmptyBoxIsPaidOnceAndNamedUnlikeTheOthers()
		{
			// Steps back from the first box to the empty third box, opens the colt shop and buys
			// Colt01.
			string[] buy = { "click buttonPrev", "wait 3", "click toggleBuyColt", "wait 1", "click Colt01_off", "click Buy", "wait 3" };
			Play play = SavedInTheStable(5000, 3, Honey, Storm);
			play.Run(Play.Then(InStable, buy));
			// A colt costs 500, so 5000 becomes 4500 and the horse count rises to 3. The colt's
			// name must differ from both others, and the bought item must not stay in the
			// inventory.
			Assert.Equal(4500, play.Static("profile", "money"));
			Assert.Equal(3, play.Field("profile", "horseNumber", "profile"));
			string colt = Horses(play)[3];
			Assert.StartsWith("Colt,Superhorse01,", colt);
			Assert.DoesNotContain(colt.Split(',')[2], new[] { "Honey", "Storm" });
			Assert.DoesNotContain(((string[])play.Field("profile", "s_itemInventory", "profile")), i => i.Split(',')[2] == "Colt01");

			// With 100 gold the purchase is refused, money is untouched, and box 3 still starts
			// with Empty.
			play = SavedInTheStable(100, 3, Honey, Storm);
			play.Run(Play.Then(InStable, buy));
			Assert.Contains("[label] You do not have enough gold.", play.After(14));
			Assert.Equal(100, play.Static("profile", "money"));
			Assert.StartsWith("Empty,", Horses(play)[3]);
		}

		[Fact]
		public void EquipmentIsBoughtWithTheButtonOrOnItsHookAndAHorseTakesNoSecondCopy()
		{
			Play play = SavedInTheStable(5000, 1, Honey);
			play.Run(Play.Then(InStable, "click toggleShop", "wait 1", "touch FeederItem", "wait 1", "click Feeder01_icon_off", "click Buy", "wait 2",
				"touch SpongeItem", "click Sponge01_icon_off", "touch SpongeItem", "wait 1", "look Inside/InsideBuilding/Feeder/Feeder01",
				"touch DrugItem", "click Drug01_icon_off", "touch FeederItem", "wait 1", "touch DrugItem", "click Drug01_icon_off", "touch FeederItem", "wait 1",
				"click toggleShop", "wait 1", "click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2"));
			// Feeder01 costs 150, Sponge01 100 and one Drug01 50, so 5000 - 300 = 4700; on the
			// second try the Drug01 buy icon is gone, so no second copy is charged.
			Assert.Equal(5000 - 150 - 100 - 50, play.Static("profile", "money"));
			string items = Horses(play)[1].Split(',')[7];
			Assert.Contains(";Feeder01;", items);
			Assert.Contains(";Sponge01;", items);
			Assert.DoesNotContain("Feeder00", items);
			Assert.Equal(1, items.Split(';').Count(i => i == "Drug01"));
			Assert.Contains("Feeder01: active", play.After(21));
			Assert.Contains("no control Drug01_icon_off", play.After(27));
			// Continuing from the save just written must give the same money and item list.
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 8"));
			Assert.Equal(4700, play.Static("profile", "money"));
			Assert.Equal(items, Horses(play)[1].Split(',')[7]);
		}

		[Fact]
		public void GroomingTheRightPartRaisesRelaxAndMoodAndTheWrongPartMakesTheHorseKick()
		{
			Play play = SavedInTheStable(5000, 1, Honey);
			// The sponge on the head for 2 seconds raises relax and mood by 300000 to 500000 from
			// 5000000 and 9000000; the spine for 3 seconds is the wrong part and sets off a kick.
			play.Run(Play.Then(InStable, "touch SpongeItem", "wait 1", "hover Head 2", "hover SpineRoot 3", "look Superhorse_iOS(Clone)"));
			string honey = Horses(play)[1];
			Assert.InRange(Field(honey, 13), 5300000, 5500000);
			Assert.InRange(Field(honey, 14), 9300000, 9500000);
			Assert.Contains("animation Kick1", play.Last);
		}

		[Fact]
		public void AtTheFeederTheHorseEatsAndAtTheBlotterItDrinksAndItsRelaxRises()
		{
			Play play = SavedInTheStable(5000, 1, Honey);
			// Eating then drinking lifts relax from 5000000 to between 7900000 and 8000000.
			play.Run(Play.Then(InStable, "touch FeederItem", "wait 3", "look Superhorse_iOS(Clone)", "wait 3", "touch BlotterItem", "wait 4", "look Superhorse_iOS(Clone)"));
			Assert.Contains("animation IdleEat1", play.After(12));
			Assert.Contains("animation IdleDrink1", play.Last);
			Assert.InRange(Field(Horses(play)[1], 13), 7900000, 8000000);
		}

		[Fact]
		public void TwoHorsesInTheMoodHaveAColtInTheFreeBoxAndBreedNoMore()
		{
			// Opens breeding, clears its pages and picks Storm, listed with its level 2 as II.
			string[] breed = { "click buttonBreeding", "wait 1", "click Next", "click Close", "wait 1", "click Storm - II.", "wait 2" };
			Play play = SavedInTheStable(5000, 3, Honey, Storm);
			play.Run(Play.Then(InStable, breed));
			string[] boxes = Horses(play);
			// With three boxes and two horses, the colt goes into box 3, both parents get NoBreed
			// in field 25, and the breeding button turns into its no-breeding form.
			Assert.StartsWith("Colt,", boxes[3]);
			Assert.Equal(3, play.Field("profile", "horseNumber", "profile"));
			Assert.Equal("NoBreed", boxes[1].Split(',')[25]);
			Assert.Equal("NoBreed", boxes[2].Split(',')[25]);
			Assert.Contains("[button:buttonNoBreeding]", play.Last);

			play = SavedInTheStable(5000, 2, Honey, Storm);
			play.Run(Play.Then(InStable, breed));
			// With only two boxes there is nowhere for a colt: the horse count stays at 2 and
			// field 25 stays empty.
			Assert.Contains("[label] There is no free box for a colt. Upgrade the well first.", play.Last);
			Assert.Equal(2, play.Field("profile", "horseNumber", "profile"));
			Assert.Equal(string.Empty, Horses(play)[1].Split(',')[25]);

			// Seven copies of Honey under different names fill eight boxes; all are level 1, so
			// each listed name ends in I.
			play = SavedInTheStable(5000, 8, new[] { "Honey", "Storm", "Ginger", "Amber", "Blaze", "Cloud", "Dusty" }.Select(n => Honey.Replace("Honey", n)).ToArray());
			play.Run(Play.Then(InStable, "click buttonBreeding", "wait 1", "click Next", "click Close", "wait 1"));
			Assert.Contains("[button] Storm - I.\n[button] Ginger - I.\n[button] Amber - I.\n[button] Blaze - I.\n[button] Cloud - I.\n[button:buttonNull]", play.Last);
		}

		[Fact]
		public void RelaxAndMoodDriftByTheRegenerationOfTheHorsesItems()
		{
			Play play = SavedInTheStable(5000, 2, Honey, Storm.Replace("Feeder00", "Feeder02"));
			play.Run(Play.Then(InStable, "wait 100"));
			// Over 100 seconds, Honey with Feeder00 loses 100000 to 130000 relax, while Storm with
			// Feeder02 loses only 20000 to 26000.
			int honeyDrop = 5000000 - Field(Horses(play)[1], 13), stormDrop = 4000000 - Field(Horses(play)[2], 13);
			Assert.InRange(honeyDrop, 100000, 130000);
			Assert.InRange(stormDrop, 20000, 26000);
		}
	}
}
