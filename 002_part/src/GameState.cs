/// <summary>
/// The phases of a race, in order: waiting for players, start, race and results.
/// </summary>
public enum GameState
{
	WaitingForPlayers,
	Starting,
	Race,
	Results
}
