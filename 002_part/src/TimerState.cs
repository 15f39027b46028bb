/// <summary>
/// A timer's three states, in value order: waiting, counting, ended.
/// </summary>
public enum TimerState
{
	Waiting,
	Counting,
	Ended
}
