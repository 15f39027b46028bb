using System.Collections.Generic;

public static class Global
{
	// every racer of the room, players and AI
	public static List<SELLEZOMulti_Player> l_players;
	public static SMCMulti_RaceResults o_results;
	public static PlayerSetup o_localPlayerSetup;

	// -1: the first AI's horse type is chosen at random, the next ones follow it
	public static int i_aiHorseType = -1;

	public static string TimeFromValueMinSec(float af_seconds)
	{
		int i_seconds = (int)af_seconds;
		return (i_seconds / 60).ToString("00") + ":" + (i_seconds % 60).ToString("00");
	}
}
