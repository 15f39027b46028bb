using System.Collections.Generic;

// the racers in finish order
public class SMCMulti_RaceResults
{
	public List<SMCMulti_RaceResultEntry> l_list;
}
