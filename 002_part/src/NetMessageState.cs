/// <summary>
/// States of the network message that SetNetMessage stores along with its text.
/// </summary>
public enum NetMessageState
{
	None,
	Connecting,
	NotConnected,
	ConnectionFailed
}
