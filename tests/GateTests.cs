using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class GateTests
	{
		static string Away(string name, string where, int counter, string gold, string result)
		{
			return "Horse,Superhorse01," + name + ",Colt01," + where + "," + gold + "," + counter + ",GENE-AD-BC-AC-BC-DG-AC;Blotter00,,0,0,1,0,5000000,9000000,10,10,10,10,10,0,0,10,0," + result + ",,Superhorse00Diff01";
		}

		[Fact]
		public void HorsesAwayComeBackWithPrizeTrophyGiftCrystalOrIllnessAndAQuestMayKeepAHorse()
		{
			Play play = FarmTests.Saved("i_seconds=100", "s_character=Girl", "currentBuilding=Farm", "money=1000", "s_season=Summer", "s_weather=Sunny", "levels=1,1,1,1,1,1", "boxes=5,5,1",
				"horse1=" + Away("Honey", "Trottle01", 3, "300", "1;"), "horse2=" + Away("Storm", "Quest04", 3, "0", ""), "horse3=" + Away("Ginger", "Quest05", 3, "0", ""),
				"horse4=" + Away("Dusty", "Quest02", 3, "0", "Immune"), "horse5=" + Away("Flash", "Trottle02", 500, "0", "4;"));
			play.Run(Play.Then(FarmTests.ToFarm.Concat(Enumerable.Repeat("wait 2", 30)).ToArray(), "click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2"));
			string[] boxes = (string[])play.Static("profile", "horsesProperties");
			Assert.Equal(1000 + 300 + 450 + 250, play.Static("profile", "money"));
			Assert.StartsWith("Horse,Superhorse01,Honey,Colt01,Stable,0,0,", boxes[1]);
			Assert.Contains(";TrottleTrophy01", boxes[1]);
			Assert.Equal(new[] { "Stable", "Fever" }, new[] { boxes[2].Split(',')[4], boxes[2].Split(',')[8] });
			Assert.InRange(int.Parse(boxes[2].Split(',')[9]), 150, 239);
			Assert.Equal(string.Empty, boxes[3]);
			Assert.Equal(4, play.Field("profile", "horseNumber", "profile"));
			Assert.Equal(string.Empty, boxes[4].Split(',')[8]);
			Assert.Contains(((string[])play.Field("profile", "s_itemInventory", "profile")), i => i.Split(',')[2] == "Metal04");
			Assert.Equal(1, play.Field("profile", "i_crystals", "profile"));
			Assert.Contains("[label] Ginger has left the farm for good.", play.Output);

			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 6", "look Stone(Clone)", "wait 240"));
			Assert.Contains("Stone(Clone): active", play.Output);
			boxes = (string[])play.Static("profile", "horsesProperties");
			Assert.Equal("Trottle02", boxes[5].Split(',')[4]);
			Assert.InRange(int.Parse(boxes[5].Split(',')[6]), 100, 250);
			Assert.Equal(string.Empty, boxes[2].Split(',')[8]);
		}
	}
}
