// a line of the race's results
public class SMCMulti_RaceResultEntry
{
	public int i_place;
	public string s_name;
	public string s_time;

	public SMCMulti_RaceResultEntry(int ai_place, string as_name, string as_time)
	{
		i_place = ai_place;
		s_name = as_name;
		s_time = as_time;
	}
}
