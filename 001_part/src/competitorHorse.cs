// a horse of a derby, the player's or a rival: its strength in the race, its bets and its place
[System.Serializable]
public class competitorHorse
{
	public bool b_playerHorse;
	public string s_name;
	public int i_relax;
	public int i_mood;
	public float f_strength;
	public float f_speed;
	public float f_stamina;
	public float f_dexterity;
	public float f_reflex;
	public float f_itemsModifier;
	public float f_summary;
	public int i_bet1;
	public int i_bet1Place;
	public int i_bet2;
	public int i_derbyResult;
	public int i_realResult;
	public int i_lastEventID;
}
