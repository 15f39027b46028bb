// Local: this client measures the racer and reports it; Remote: the owner's values come over the network;
// Disabled: an AI that another client drives
public enum TimerMode
{
	/// <summary>
	/// Local is 0, so a field never set counts as Local.
	/// </summary>
	Local,
	Remote,
	Disabled
}
