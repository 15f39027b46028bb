/*
 * Drives the game through Play from a save0.dat written into the run's data path before Run, and
 * checks the farm's buildings: colts growing up, upgrades and their costs, the statistics board,
 * moving between buildings and the tutorial switch. Each test writes its own save, runs a list of
 * host commands (click, touch, hover, wait), then reads the recorded GUI text and the game's
 * static or profile fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class FarmTests
	{
		/// <summary>
		/// Continue loads save slot 0, so every test writes that slot before running these commands
		/// and adds its own after them.
		/// </summary>
		internal static readonly string[] ToFarm = Play.Then(Play.ToMainMenu, "click Continue", "wait 6");

		internal static string Horse(string type, string name, int counter)
		{
			// A horse record as the save keeps it, with the type (Colt or Horse) first and the
			// counter as the seventh field; the first test shows a Colt saved with counter 8
			// coming out as a Horse with counter 0.
			return type + ",Superhorse01," + name + ",Colt01,Stable,500," + counter + ",GENE-AD-BC-AC-BC-DG-AC;Blotter00,,0,0,1,0,5000000,7000000,10,10,10,10,10,0,0,10,0,,,Superhorse00Diff01";
		}

		/// <summary>A game saved on the farm in slot 0, which Continue loads: the money, the six building levels, the boxes and the horses.</summary>
		static Play SavedOnTheFarm(int money, string levels, int boxes, params string[] horses)
		{
			// The boxes line holds the number of horses first, then the number of boxes; the horse
			// lines are numbered from 1 in the order given.
			List<string> lines = new List<string> { "i_seconds=100", "s_character=Girl", "currentBuilding=Farm", "money=" + money, "levels=" + levels, "boxes=" + horses.Length + "," + boxes + ",1" };
			for (int i = 0; i < horses.Length; i++) lines.Add("horse" + (i + 1) + "=" + horses[i]);
			return Saved(lines.ToArray());
		}

		internal static Play Saved(params string[] lines)
		{
			Play play = new Play();
			// The file must exist before the game starts, or Continue has nothing to load.
			File.WriteAllLines(Path.Combine(play.DataPath, "save0.dat"), lines);
			return play;
		}

		static string[] Upgrade(string type, string answer)
		{
			// answer names the button clicked in the upgrade dialog: Yes or No, or buttonOK where
			// the game only says why it cannot upgrade.
			return new[] { "touch " + type + "Collider", "click Close", "click buttonUpgrade", "wait 1", "click " + answer, "wait 5" };
		}

		[Fact]
		public void TheBuildingsOpenOnceTheOnlyColtHasGrownUp()
		{
			// With the colt not yet grown, touching the gate one second after reaching the farm
			// opens nothing; in the second run, five more seconds let the colt grow up and the
			// gate opens.
			Play play = SavedOnTheFarm(1000, "1,1,1,1,1,1", 1, Horse("Colt", "Honey", 8));
			play.Run(Play.Then(ToFarm, "touch GateCollider", "wait 1"));
			Assert.DoesNotContain("At the gate", play.Last);
			play.Run(Play.Then(ToFarm, "wait 5", "touch GateCollider", "click Close", "click buttonEnter", "wait 6"));
			Assert.Contains("[label] Honey has grown up!", play.After(6));
			Assert.StartsWith("Horse,Superhorse01,Honey,Colt01,Stable,500,0,", ((string[])play.Static("profile", "horsesProperties"))[1]);
			Assert.Contains("[label] At the gate you send your horses on quests and to derbies.", play.After(7));
			Assert.Contains("level: Gate_ios", play.Last);
		}

		[Fact]
		public void EachUpgradeAsksPaysAndPutsTheNextLevelInPlace()
		{
			// The costs are subtracted in the order of the upgrades: Stable 1000, Gate 800, Well
			// 500 (the price the Well's dialog shows), Blacksmith 700, Corral 900 and Granary 600,
			// so 10000 falls to 5500; the Well's second level adds a horse box, so i_boxNumber
			// goes from 1 to 2.
			Play play = SavedOnTheFarm(10000, "1,1,1,1,1,1", 1, Horse("Horse", "Honey", 0));
			List<string> commands = new List<string>(ToFarm);
			foreach (string type in new[] { "Stable", "Gate", "Well", "Blacksmith", "Corral", "Granary" }) commands.AddRange(Upgrade(type, "Yes"));
			play.Run(Play.Then(commands.ToArray(), "hover WellCollider 1"));
			Assert.Contains("[label] Upgrade - Well\n[label] Level 2 / One more horse box. / 500 Gold / Do you want to upgrade the building?\n[button] Yes\n[button] No", play.Output);
			Assert.Equal(10000 - 1000 - 800 - 500 - 700 - 900 - 600, play.Static("profile", "money"));
			foreach (string level in new[] { "stableLevel", "gateLevel", "wellLevel", "blacksmithLevel", "corralLevel", "granaryLevel" })
				Assert.Equal(2, play.Field("profile", level, "profile"));
			Assert.Equal(2, play.Field("profile", "i_boxNumber", "profile"));
			Assert.Equal(9, ((string[])play.Field("profile", "s_itemInventory", "profile")).Count(i => i.StartsWith("Herb,")));
			Assert.Contains("[label] Well - II.", play.Last);
		}

		[Fact]
		public void AnUpgradeRefusedTooDearOrPastLevelFiveChangesNothingAndTheLevelsHold()
		{
			// The saved levels put the Stable at 5, its highest, and the Well at 4, whose next
			// level costs 4000 against the 3000 held; the Gate's dialog is answered No, so money,
			// levels and boxes all stay as saved.
			Play play = SavedOnTheFarm(3000, "5,1,1,1,4,1", 4, Horse("Horse", "Honey", 0));
			play.Run(Play.Then(ToFarm, Play.Then(Upgrade("Stable", "buttonOK"), Play.Then(Upgrade("Well", "buttonOK"), Play.Then(Upgrade("Gate", "No"), "hover StableCollider 1")))));
			Assert.Contains("[label] This building is at its highest level.", play.After(9));
			Assert.Contains("[label] You do not have enough gold for this upgrade. / The upgrade costs 4000 gold.", play.After(15));
			Assert.Contains("[label] Upgrade - Gate", play.After(21));
			Assert.Equal(3000, play.Static("profile", "money"));
			Assert.Equal(4, play.Field("profile", "wellLevel", "profile"));
			Assert.Equal(4, play.Field("profile", "i_boxNumber", "profile"));
			Assert.Equal(1, play.Field("profile", "gateLevel", "profile"));
			Assert.Contains("[label] Stable - V.", play.Last);
		}

		[Fact]
		public void TheInfoBuildingShowsTheStatisticsOfTheStable()
		{
			// Storm's record gets Cold in the field after its gene string, which the board shows
			// as Ill; three boxes for two horses leave one Free box.
			Play play = SavedOnTheFarm(1000, "1,1,1,1,1,1", 3, Horse("Horse", "Honey", 0), Horse("Horse", "Storm", 0).Replace(",,0,0,1,", ",Cold,0,0,1,"));
			play.Run(Play.Then(ToFarm, "touch InfoBuildingCollider", "click Close", "wait 1"));
			Assert.Contains("[label] Statistics", play.Last);
			Assert.Contains("[label] Honey / Storm / Free box /", play.Last);
			Assert.Contains("[label] Healthy / Ill /", play.Last);
		}

		[Fact]
		public void FromInsideABuildingThePlayerGoesToAnotherBuildingOrTheFarm()
		{
			Play play = SavedOnTheFarm(1000, "1,1,1,1,1,1", 1, Horse("Horse", "Honey", 0));
			// Gate, then Corral, then back to the Farm, each move followed by a six-second wait;
			// the checks below read the level loaded at each of those steps.
			play.Run(Play.Then(ToFarm, "touch GateCollider", "click Close", "click buttonEnter", "wait 6", "click buttonActivate", "click buttonCorral", "wait 6", "click buttonActivate", "click buttonFarm", "wait 6"));
			Assert.Contains("[button:buttonFarm]\n[label] Farm\n[button:buttonGranary]", play.After(10));
			Assert.Contains("level: Corral_ios", play.After(12));
			Assert.Contains("level: Farm_ios", play.Last);
		}

		[Fact]
		public void PopUpsOfTwoColtsGrowingUpShowOneAfterAnother()
		{
			// Both colts are saved with counter 8 and grow up together, yet Storm's pop-up shows
			// only after Honey's, not in the same frame.
			Play play = SavedOnTheFarm(1000, "1,1,1,1,1,1", 2, Horse("Colt", "Honey", 8), Horse("Colt", "Storm", 8));
			play.Run(Play.Then(ToFarm, "wait 4", "wait 6"));
			Assert.Contains("Honey has grown up!", play.After(6));
			Assert.DoesNotContain("Storm has grown up!", play.After(6));
			Assert.Contains("Storm has grown up!", play.Last);
		}

		[Fact]
		public void WithTheTutorialOffABuildingOpensItsMenuAtOnceAndShowsNoTooltip()
		{
			Play play = SavedOnTheFarm(1000, "1,1,1,1,1,1", 1, Horse("Horse", "Honey", 0));
			// toggleOff in the settings turns the tutorial off; touching the Corral must then open
			// its menu at once, with neither the hover label nor the training hint.
			play.Run(Play.Then(ToFarm, "click Menu", "wait 2", "click Options", "wait 2", "click Settings", "wait 2", "click toggleOff", "click buttonOK", "wait 2", "click Back", "wait 2", "click Back to Game", "wait 2", "hover CorralCollider 1", "touch CorralCollider"));
			Assert.DoesNotContain("Corral - I.", play.After(19));
			Assert.Contains("[button:buttonEnter]", play.Last);
			Assert.DoesNotContain("Train your horses", play.Last);
		}
	}
}
