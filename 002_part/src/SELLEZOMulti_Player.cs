// a racer of the room, a player or an AI
public class SELLEZOMulti_Player
{
}
