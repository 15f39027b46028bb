/*
 * Plays multiplayer races from the gate on a save with five crystals: the start, steering, AI
 * rivals, the HUD, power-ups, the finish and a backward lap. Race builds the room commands. Driver
 * wraps them in a player callback that then steers by reading the horse's printed facing and
 * position after each look. Member reads game objects' fields by reflection, and assertions check
 * the static Global state and the output after chosen commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Tests
{
	public class RaceTests
	{
		/// <summary>
		/// Radius of the ring around the origin that Driver aims along.
		/// </summary>
		const float Radius = 80f;

		/// <summary>From the Gate: a room of the route with that many players (max players goes round 2-8 from 8) and AI, every player ready.</summary>
		static string[] Race(int maxPlayers)
		{
			List<string> commands = new List<string>(Play.Then(GateTests.AtTheGate, "touch DerbyMulti", "wait 4", "click Next", "click Close"));
			// Each PlayerNumberSelect touch moves the count 8, 2, 3, … 8, so maxPlayers 2 needs
			// one touch and 8 none; maxPlayers must lie in 2 to 8, or the loop never ends.
			for (int n = 8; n != maxPlayers; n = n >= 8 ? 2 : n + 1) commands.Add("touch PlayerNumberSelect");
			commands.AddRange(new[] { "touch BtnCreate", "wait 2", "touch BtnReady" });
			return commands.ToArray();
		}

		/// <summary>A player who steers round the first route's ring for that long, watching the horse (look) and holding an arrow key towards a point ahead; then the commands after.</summary>
		static Func<string, string> Driver(string[] before, float seconds, params string[] after)
		{
			// The "wait 3.5" covers the three-second start countdown before steering begins.
			Queue<string> plan = new Queue<string>(before.Concat(new[] { "wait 3.5" }));
			// Each step is a look followed by a 0.3-second command, so 14 seconds give (int)(14 /
			// 0.3) = 46 steps.
			int steps = (int)(seconds / 0.3f);
			bool looked = false;
			Queue<string> rest = new Queue<string>(after);
			return output =>
			{
				if (plan.Count > 0) return plan.Dequeue();
				if (steps <= 0) return rest.Count > 0 ? rest.Dequeue() : null;
				if (!looked) { looked = true; return "look Racer(Clone)/Superhorse"; }
				looked = false;
				steps--;
				// The look prints a line "  facing N" followed by "  at X Y Z"; Substring(9) drops
				// the nine characters of "  facing ".
				string seen = output.Substring(output.LastIndexOf("  facing ", StringComparison.Ordinal));
				string[] lines = seen.Split('\n');
				float facing = float.Parse(lines[0].Substring(9), CultureInfo.InvariantCulture);
				string[] at = lines[1].Trim().Split(' ');
				float x = float.Parse(at[1], CultureInfo.InvariantCulture), z = float.Parse(at[3], CultureInfo.InvariantCulture);
				// a is the horse's angle on the ring, where x = -R cos a and z = R sin a, plus 0.3
				// radians ahead. want is the heading to that ring point, taken as atan2(dx, dz),
				// so 0 degrees faces +z.
				double a = Math.Atan2(z, -x) + 0.3;
				double want = Math.Atan2(-Radius * Math.Cos(a) - x, Radius * Math.Sin(a) - z) * 180 / Math.PI;
				// Wraps the difference into -180..180. For want 10 and facing 350, (200 % 360) -
				// 180 = 20, a right turn; within 4 degrees the horse goes straight.
				double error = (want - facing + 540) % 360 - 180;
				return error > 4 ? "hold right 0.3" : error < -4 ? "hold left 0.3" : "wait 0.3";
			};
		}

		/// <summary>
		/// Reads an instance field, or a property when no field has that name.
		/// </summary>
		static object Member(object o, string name)
		{
			Type t = o.GetType();
			FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return f != null ? f.GetValue(o) : t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		static Play Ready()
		{
			return GateTests.SavedAtTheGate("Gate", "crystals=5");
		}

		[Fact]
		public void TheRaceStartsOnTheSlotsWithTheGatesHorseAfterThreeSeconds()
		{
			Play play = Ready();
			play.Run(Play.Then(Race(8), "wait 1", "look Racer(Clone)", "wait 2.5"));
			Assert.Contains("Set state to Starting", play.Back(4));
			Assert.Contains("[label] 2", play.Back(3));
			// The horse must stand on one of the start slots.
			Assert.Matches(@"at -(83|77) 0 (9|13|17|21)\b", play.Back(2));
			Assert.Contains("Set state to Race", play.Last);
			// Superhorse01 is Honey's type from the save, carried into the race setup.
			Assert.Equal("Superhorse01", Member(Member(play.Static("Global", "o_localPlayerSetup"), "horseTypeSetup"), "s_superhorse"));
		}

		[Fact]
		public void TheHorseRunsIsSteeredSlowedOnTheSandAndJumpsAtTheJumpTrigger()
		{
			Play play = Ready();
			play.Run(Driver(Race(2), 14));
			// Two speedometer widths, the lower one on the sand, and a jump animation must show; a
			// facing of 90 to 179 proves the horse was turned.
			Assert.Contains("[sprite SpeedoMeter] width 230", play.Output);
			Assert.Contains("[sprite SpeedoMeter] width 180", play.Output);
			Assert.Contains("animation Jump1", play.Output);
			Assert.Matches(@"facing (9\d|1[0-7]\d)\n", play.Output);
		}

		[Fact]
		public void AIRivalsFillTheRoomAndDriveTheRouteToTheFinish()
		{
			Play play = Ready();
			play.Run(Play.Then(Race(8), "wait 50"));
			// Fill-up brings the room to 8 players. After 50 seconds the 7 results are all AI,
			// with no entry yet for the player, who is not steering.
			Assert.Equal(8, ((IList)play.Static("Global", "l_players")).Count);
			IList results = (IList)Member(play.Static("Global", "o_results"), "l_list");
			Assert.Equal(7, results.Count);
			Assert.All(results.Cast<object>(), entry => Assert.StartsWith("AI_", (string)Member(entry, "s_name")));
			List<string> times = results.Cast<object>().Select(entry => (string)Member(entry, "s_time")).ToList();
			// Times compare as strings, which follows time order in the fixed mm:ss form, so 00:41
			// comes before 00:45.
			Assert.Equal(times.OrderBy(t => t), times);
		}

		[Fact]
		public void TheHUDShowsTheLapTimeTheSpeedAndAChangingPlace()
		{
			Play play = Ready();
			play.Run(Driver(Race(8), 20));
			Assert.Contains("[label] 00:1", play.Output);
			Assert.Contains("[sprite SpeedoMeter] width 230", play.Output);
			// Each "[label] Place" line is followed by the place; at least two distinct values
			// mean the place changed during the race.
			string[] places = play.Output.Split("[label] Place\n").Skip(1).Select(s => s.Split('\n')[0]).Distinct().ToArray();
			Assert.True(places.Length >= 2, string.Join(",", places));
		}

		[Fact]
		public void APowerUpTakenOnTheTrackIsUsedWithCtrlAndItsEffectRunsOut()
		{
			Play play = Ready();
			play.Run(Driver(Race(8), 8, "key left ctrl", "wait 0.5", "wait 2"));
			// Back(4) is the last steering step, with the Herb held and its bar empty. Back(2) is
			// half a second after ctrl, with the bar partly filled, and two seconds later the
			// power-up is gone.
			Assert.Contains("[label] Herb\n[sprite PowerupEffectBg01] width 100 fill 0\n", play.Back(4));
			Assert.Matches(@"\[label\] Herb\n\[sprite PowerupEffectBg01\] width 100 fill 0\.\d+\n", play.Back(2));
			Assert.DoesNotContain("[label] Herb", play.Last);
		}

		[Fact]
		public void ABucketTakenIsDroppedBehindTheHorse()
		{
			Play play = Ready();
			// The dropped bucket must be active 1.2 seconds after ctrl.
			play.Run(Driver(Race(2), 8, "key left ctrl", "wait 1.2", "look DroppedBucket"));
			Assert.Contains("[label] Bucket\n", play.Back(4));
			Assert.Contains("DroppedBucket: active", play.Last);
		}

		[Fact]
		public void TheFinishShowsTheResultsInFinishOrderAndTheTimeOutLeadsBackToTheLobby()
		{
			Play play = Ready();
			// Fifty seconds of steering reach the finish, and 61 more let the results time out
			// back to the lobby's create button.
			play.Run(Driver(Race(2), 50, "wait 61", "wait 2"));
			Assert.Contains("Set state to Results", play.Output);
			Assert.Matches(@"\[label\] 1\. AI_2  00:4\d\n\[label\] 2\. Guest\d+  00:4\d", play.Output);
			Assert.Contains("[button BtnCreate]", play.Last);
		}

		[Fact]
		public void TurningBackOverTheFinishLineCountsNoLap()
		{
			Play play = Ready();
			// Holding left for 5 seconds turns the horse back over the line to negative z, yet the
			// timer stays at checkpoint 1, lap 1.
			play.Run(Play.Then(Race(2), "wait 3.5", "hold left 5", "wait 4", "look Racer(Clone)"));
			Assert.Matches(@"at -\d+(\.\d+)? 0 -\d", play.Last);
			object timer = Member(play.Static("Global", "o_localPlayerSetup"), "playerTimer");
			Assert.Equal(1, Member(timer, "i_checkpointID"));
			Assert.Equal(1, Member(timer, "i_lap"));
		}
	}
}
