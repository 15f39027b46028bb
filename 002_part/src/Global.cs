using System.Collections.Generic;

public static class Global
{
	// every racer of the room, players and AI
	public static List<SELLEZOMulti_Player> l_players;
	public static SMCMulti_RaceResults o_results;
}
