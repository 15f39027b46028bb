using System.Collections.Generic;

public static class Global
{
	// every racer of the room, players and AI
	public static List<SELLEZOMulti_Player> l_players;
	public static SMCMulti_RaceResults o_results;
	public static PlayerSetup o_localPlayerSetup;

	// -1: the first AI's horse type is chosen at random, the next ones follow it
	public static int i_aiHorseType = -1;

	// the screen's scaling, as the farm game's @global holds it
	public static bool b_screenScaleMod { get { return @global.b_screenScaleMod; } }
	public static int i_modWidth { get { return @global.i_modWidth; } }
	public static int i_modHeight { get { return @global.i_modHeight; } }
	public static float f_screenScale { get { return @global.f_screenScale; } }

	public static string TimeFromValueMinSec(float af_seconds)
	{
		int i_seconds = (int)af_seconds;
		return (i_seconds / 60).ToString("00") + ":" + (i_seconds % 60).ToString("00");
	}
}
