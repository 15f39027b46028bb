// the values of the panels are their UIPanelManager ids ("00_Lobby" ...)
public enum MultiMenuState
{
	None = -1,
	Lobby = 0,
	Room = 1,
	Starting = 2,
	InGame = 3,
	Results = 4,
	Message = 5
}
