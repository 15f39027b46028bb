/*
 * Plays the multiplayer lobby and room panel behind the gate on a save with five crystals, which
 * GateOpen supplies. Commands reach the lobby through GateTests.AtTheGate and ToLobby, and Room
 * then names and creates a room after any setup touches. Assertions pick the output after a given
 * command with Back(n), counting 1 from the last command. Each index is therefore tied to the
 * command list it follows.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class MultiTests
	{
		/// <summary>
		/// After DerbyMulti loads the lobby, Next and Close click through its first screens.
		/// </summary>
		static readonly string[] ToLobby = { "touch DerbyMulti", "wait 4", "click Next", "click Close" };

		static readonly string[] Lobby = Play.Then(GateTests.AtTheGate, ToLobby);

		static Play GateOpen()
		{
			return GateTests.SavedAtTheGate("Gate", "crystals=5");
		}

		/// <summary>From the lobby: a room of that name created, and its panel shown.</summary>
		static string[] Room(string name, params string[] choices)
		{
			// The choices are touched before naming, so route, player count and AI fill-up are set
			// on the panel the room is created from.
			return Play.Then(Play.Then(Lobby, choices), "touch RoomName", "type " + name, "touch BtnCreate", "wait 2");
		}

		[Fact]
		public void TheLobbyConnectsAndATypedNameHoldsAfterARestart()
		{
			Play play = GateOpen();
			// Sixteen quarter-second waits (4 seconds) catch Connecting... before the list reports
			// no room; the default name is Guest followed by digits.
			play.Run(Play.Then(Play.Then(GateTests.AtTheGate, "touch DerbyMulti"), Enumerable.Repeat("wait 0.25", 16).Concat(new[] { "touch PlayerName", "type Rider" }).ToArray()));
			Assert.Contains("[label] Connecting...", play.Output);
			Assert.Matches(@"\[input PlayerName\] Guest\d+", play.Output);
			Assert.True(play.Output.IndexOf("[label] Connecting...") < play.Output.IndexOf("[label] No room available."));
			// A new Run that reaches the lobby again must show the typed name Rider.
			play.Run(Lobby);
			Assert.Contains("[input PlayerName] Rider", play.Last);
		}

		[Fact]
		public void ARoomIsCreatedWithItsNameRouteMaxPlayersAndFillUp()
		{
			Play play = GateOpen();
			// One touch each moves the route to 2, moves the player count from 8 round to 2 and
			// switches AI fill-up off; the prefs then record maxPlayers 2 and fillUpWithAI 0.
			play.Run(Play.Then(Room("Arena", "touch RouteSelect", "touch PlayerNumberSelect", "touch FillupAI"), "touch BtnLeaveRoom", "wait 2"));
			// The room countdown is first seen at 89.
			Assert.Contains("[label] The race starts in\n[label] 89\n", play.Output);
			Assert.Contains("[label] Arena  route 2  0/2", play.Last);
			string prefs = File.ReadAllText(Path.Combine(play.PersistentPath, "PlayerPrefs.txt"));
			Assert.Contains("int\tmaxPlayers\t2", prefs);
			Assert.Contains("int\tfillUpWithAI\t0", prefs);
		}

		[Fact]
		public void TheRoomListShowsNoRoomThenALeftRoomWhoseJoinTakesThePlayerBackIn()
		{
			Play play = GateOpen();
			play.Run(Play.Then(Room("Arena"), "touch BtnLeaveRoom", "wait 2", "touch BtnJoin", "wait 2"));
			// The list is empty before creating. Back(3) is the wait after leaving, where the left
			// room shows the default route 1 and 0 of 8 players.
			Assert.Contains("[label] No room available.", play.Output.Substring(0, play.Output.IndexOf("> touch BtnCreate")));
			Assert.Contains("[label] Arena  route 1  0/8\n[label] Join\n[button BtnJoin]", play.Back(3));
			Assert.Contains("[label] The race starts in", play.Last);
		}

		[Fact]
		public void ASecondRoomOfTheSameNameFailsWithAMessageAndOKGoesBackToTheLobby()
		{
			Play play = GateOpen();
			// Creating a second Arena after leaving the first fails; Back(3) is the wait after
			// that create, which shows the message.
			play.Run(Play.Then(Room("Arena"), "touch BtnLeaveRoom", "wait 2", "touch RoomName", "type Arena", "touch BtnCreate", "wait 1", "touch BtnMessageOK", "wait 1"));
			Assert.Contains("[label] Failed to create room. Another room may already exist with the same name.\n[label] OK", play.Back(3));
			Assert.Contains("[button BtnCreate]", play.Last);
		}

		[Fact]
		public void LeavingTheLobbyGoesBackToTheGateWithoutTheLobbyMusic()
		{
			Play play = GateOpen();
			play.Run(Play.Then(Lobby, "touch BtnLeave", "wait 3", "look MultiMusicPlayer/LobbyMusic"));
			Assert.Contains("level: Gate_ios", play.Output);
			Assert.Contains("no object MultiMusicPlayer/LobbyMusic", play.Last);
		}

		[Fact]
		public void ReadyStartsTheRaceAfterThreeSeconds()
		{
			Play play = GateOpen();
			// Back(4) is the room panel listing the guest, Back(3) the ready press that starts and
			// spawns, Back(2) the countdown at 2 a second later; 2.5 seconds more reach the race.
			play.Run(Play.Then(Room("Arena"), "touch BtnReady", "wait 1", "wait 2.5"));
			Assert.Matches(@"\[label\] Guest\d+", play.Back(4));
			Assert.Contains("Set state to Starting\n-- spawn player", play.Back(3));
			Assert.Contains("[label] 2", play.Back(2));
			Assert.Contains("Set state to Race", play.Last);
		}

		[Fact]
		public void WithoutReadyTheRoomsCountdownStartsTheRace()
		{
			Play play = GateOpen();
			// Eighty-six seconds bring the room countdown to 3, and three more start the race
			// without anyone pressing ready.
			play.Run(Play.Then(Room("Arena"), "wait 86", "wait 3"));
			Assert.Contains("[label] 3\n", play.Back(2));
			Assert.Contains("Set state to Starting", play.Last);
		}

		[Fact]
		public void TheLobbyMusicGivesWayToTheRaceMusicAtTheMusicVolume()
		{
			Play play = GateOpen();
			string[] quieter = { "click Menu", "wait 2", "click Options", "wait 2", "click Sound", "wait 2", "slide 1 0.3", "click buttonOK", "wait 2", "click Back", "wait 2", "click Back to Game", "wait 2" };
			// Music is lowered to 0.3 before entering the lobby. Back(10) is the first lobby look
			// and Back(5) the look in the room. Back(2) and Last follow ready, when the lobby
			// music falls to 0 and the race music takes the volume.
			play.Run(Play.Then(Play.Then(Play.Then(GateTests.AtTheGate, quieter), ToLobby), "look MultiMusicPlayer/LobbyMusic", "touch RoomName", "type Arena", "touch BtnCreate", "wait 2", "look MultiMusicPlayer/LobbyMusic", "touch BtnReady", "wait 2", "look MultiMusicPlayer/LobbyMusic", "look MultiMusicPlayer/IngameMusic"));
			Assert.Contains("audio LobbyMusic volume 0.33 playing", play.Back(10));
			Assert.Contains("audio LobbyMusic volume 0.33 playing", play.Back(5));
			Assert.Contains("audio LobbyMusic volume 0 playing", play.Back(2));
			Assert.Contains("audio IngameMusic volume 0.33 playing", play.Last);
		}
	}
}
