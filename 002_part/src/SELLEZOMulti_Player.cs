// a racer of the room, a player or an AI
public class SELLEZOMulti_Player
{
	public int i_ID;
	public string s_name;
	public Timer o_timer;
	public float f_finishTime;
	public string s_formattedFinishTime;

	public SELLEZOMulti_Player(PhotonPlayer ao_player, Timer ao_timer) : this(ao_player.name, ao_player.ID, ao_timer)
	{
	}

	public SELLEZOMulti_Player(string as_name, int ai_ID, Timer ao_timer)
	{
		s_name = as_name;
		i_ID = ai_ID;
		o_timer = ao_timer;
	}
}
