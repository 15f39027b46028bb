/// <summary>
/// Six serializable identifiers, A through F, with default values zero to five.
/// </summary>
[System.Serializable]
public enum e_prefabID
{
	A,
	B,
	C,
	D,
	E,
	F,
}
