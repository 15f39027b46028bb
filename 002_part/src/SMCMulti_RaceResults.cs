/*
 * Lists finished racers in the order AddEntry is called; each takes the place one past the entries
 * before it.
 */
using System.Collections.Generic;

// the racers in finish order
public class SMCMulti_RaceResults
{
	public List<SMCMulti_RaceResultEntry> l_list;

	public void AddEntry(SELLEZOMulti_Player ao_player)
	{
		l_list.Add(new SMCMulti_RaceResultEntry(l_list.Count + 1, ao_player.s_name, ao_player.s_formattedFinishTime));
	}
}
