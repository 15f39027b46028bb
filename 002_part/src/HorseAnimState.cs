/// <summary>
/// Names the horse's animation states: idle, walk, run, jump, starting.
/// </summary>
public enum HorseAnimState
{
	Idle,
	Walk,
	Run,
	Jump,
	Starting
}
