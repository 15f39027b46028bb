/*
 * Checks seasons, weather and farm events on a farm set up from hand-written save lines. OnTheFarm
 * passes the play time, season, weather and money to FarmTests.Saved together with one horse. Each
 * test then drives the game with FarmTests.ToFarm plus look, touch and wait commands. Looks print
 * an object's active state, materials and audio. The assertions search that text, sometimes
 * gathered over a range of After results, along with profile statics such as money, s_season and
 * b_clover.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
	public class SeasonTests
	{
		/// <summary>
		/// Suffixes of the seven fog objects, one per weather; a look at Fog plus the name reports
		/// whether that weather's fog is active.
		/// </summary>
		static readonly string[] Fogs = { "Sunny", "Fog", "Storm", "Rainbow", "Rain", "Snow", "Blizzard" };

		static Play OnTheFarm(int seconds, string season, string weather, int money = 1000)
		{
			return FarmTests.Saved("i_seconds=" + seconds, "s_character=Girl", "currentBuilding=Farm", "money=" + money, "s_season=" + season, "s_weather=" + weather,
				"levels=1,1,1,1,1,1", "boxes=1,1,1", "horse1=" + FarmTests.Horse("Horse", "Honey", 0));
		}

		static string[] LookAtTheSeason()
		{
			// Eight looks: the ground, the stable mesh, grass, bush and the four season objects,
			// whose text includes their active state and audio.
			return new[] { "look Ground", "look StableMesh", "look Grass", "look Bush", "look Spring", "look Summer", "look Fall", "look Winter" };
		}

		[Fact]
		public void TheFarmAndTheBuildingsTakeTheLookOfEachSeasonAndWinterComesBackFromASave()
		{
			Play play = OnTheFarm(590, "Spring", "Sunny");
			// Starting at 590 seconds, the three blocks of looks come at about 610, 1210 and 1810
			// seconds of play, which the assertions expect to be summer, fall and winter. The
			// horse is then taken into the stable, looked at there, and the game is saved.
			play.Run(Play.Then(Play.Then(Play.Then(Play.Then(FarmTests.ToFarm, "wait 20"), LookAtTheSeason()), Play.Then(new[] { "wait 600" }, LookAtTheSeason())),
				Play.Then(new[] { "wait 600" }, Play.Then(LookAtTheSeason(), "touch StableCollider", "click Close", "click buttonEnter", "wait 8", "look InsideGround", "look WinterFog", "look Winter",
				"click Menu", "wait 2", "click Save Game", "wait 2", "click Empty", "wait 2"))));
			// Each season's text joins a run of After results, so an assertion finds its text
			// anywhere in that block of looks.
			string summer = play.After(6) + string.Join("", Enumerable.Range(7, 8).Select(play.After));
			Assert.Contains("Ground: active\n  material Ground _MainTex=FarmSummerDiff01", summer);
			Assert.Contains("Summer: active\n  audio Summer volume 1 playing", summer);
			Assert.Contains("Spring: inactive", summer);
			string fall = string.Join("", Enumerable.Range(15, 9).Select(play.After));
			Assert.Contains("_MainTex2=FarmFallDiff01", fall);
			Assert.Contains("_MainTex=SmallTree_Fall", fall);
			Assert.Contains("_Color=RGBA(0.700, 0.500, 0.200, 1.000)", fall);
			Assert.Contains("Fall: active\n  audio Fall volume 1 playing", fall);
			string winter = string.Join("", Enumerable.Range(24, 9).Select(play.After));
			Assert.Contains("material Ground _MainTex=FarmWinterDiff01", winter);
			Assert.Contains("_MainTex2=Stable1Snow", winter);
			Assert.Contains("(hidden)", winter);
			Assert.Contains("Winter: active\n  audio Winter volume 1 playing", winter);
			string inside = string.Join("", Enumerable.Range(37, 3).Select(play.After));
			Assert.Contains("material InsideGround _MainTex=InsideGround_Winter", inside);
			Assert.Contains("WinterFog: active", inside);
			Assert.Contains("Winter: active\n  audio Winter volume 1 playing", inside);

			// After a restart, Continue must bring winter back from the save, both in the profile
			// and on the stable's inside ground.
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 6", "look InsideGround"));
			Assert.Equal("Winter", play.Static("profile", "s_season"));
			Assert.Contains("material InsideGround _MainTex=InsideGround_Winter", play.Last);
		}

		/// <summary>The weathers whose fog the farm showed after each change of weather, within one season.</summary>
		static HashSet<string> WeathersSeen(string season)
		{
			// Starts one second into play; four rounds of 120-second waits give the weather about
			// eight minutes to change.
			Play play = OnTheFarm(1, season, "Sunny");
			List<string> commands = new List<string>(FarmTests.ToFarm);
			for (int i = 0; i < 4; i++)
			{
				commands.Add("wait 120");
				commands.AddRange(Fogs.Select(f => "look Fog" + f));
			}
			play.Run(commands.ToArray());
			// A weather counts as seen if its fog was active in any look over the whole output,
			// not only the last one.
			return new HashSet<string>(Fogs.Where(f => play.Output.Contains("Fog" + f + ": active")));
		}

		[Fact]
		public void TheWeatherChangesOnlyAmongTheWeathersOfTheSeason()
		{
			HashSet<string> winter = WeathersSeen("Winter");
			// More than one weather proves the weather changed at all; the subset check keeps the
			// weathers within that season's list.
			Assert.True(winter.Count > 1);
			Assert.Subset(new HashSet<string> { "Sunny", "Fog", "Snow", "Blizzard" }, winter);
			HashSet<string> summer = WeathersSeen("Summer");
			Assert.True(summer.Count > 1);
			Assert.Subset(new HashSet<string> { "Sunny", "Fog", "Storm", "Rainbow", "Rain" }, summer);
		}

		[Fact]
		public void ARainbowPaysAHundredGoldOnceAndGoesWhenItsTimeIsUp()
		{
			Play play = OnTheFarm(100, "Summer", "Rainbow");
			// The second touch must not pay again: money rises by 100 only once, from 1000 to
			// 1100, and 13 seconds later the arc is gone.
			play.Run(Play.Then(Play.ToMainMenu, "click Continue", "wait 3", "look RainbowArc", "touch RainbowArc", "touch RainbowArc", "wait 8", "look RainbowArc", "wait 5", "look RainbowArc"));
			Assert.Contains("RainbowArc: active", play.After(6));
			Assert.Contains("[label] 100 Gold", play.After(7));
			Assert.Equal(1100, play.Static("profile", "money"));
			Assert.Contains("no object RainbowArc", play.After(10));
			Assert.Contains("no object RainbowArc", play.Last);
		}

		[Fact]
		public void ACloverTakenIsHeldForTheNextDerbyAndANewOneComesLater()
		{
			Play play = OnTheFarm(100, "Summer", "Sunny");
			List<string> commands = new List<string>(FarmTests.ToFarm);
			// Touching the clover once a second for 400 seconds takes one clover and leaves time
			// for a new one to appear.
			for (int i = 0; i < 400; i++) commands.AddRange(new[] { "wait 1", "touch CloverLeaf" });
			play.Run(commands.ToArray());
			Assert.True((bool)play.Static("profile", "b_clover"));
			// Splitting the output at each touch gives one piece per touch; two or more pieces
			// with the clover label mean at least two clovers were taken.
			Assert.True(play.Output.Split("> touch CloverLeaf").Count(b => b.Contains("[label] Four-leaf clover")) >= 2);
		}

		[Fact]
		public void TheSoundsOfTheFarmFollowTheEffectsVolume()
		{
			Play play = OnTheFarm(100, "Summer", "Sunny");
			// slide 2 0.4 sets the second slider on the sound screen to 0.4, the volume the farm
			// ambience must then play at.
			play.Run(Play.Then(FarmTests.ToFarm, "click Menu", "wait 2", "click Options", "wait 2", "click Sound", "wait 2", "slide 2 0.4", "click buttonOK", "wait 2", "click Back", "wait 2", "click Back to Game", "wait 2", "look FarmAmbience"));
			Assert.Contains("audio FarmAmbience volume 0.4 playing", play.Last);
		}
	}
}
