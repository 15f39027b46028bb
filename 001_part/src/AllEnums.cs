// All relevant enums stored in one file for easy access and organization

[System.Serializable]
public enum Publisher {
    None,
    Steam,
    Apple,
    Google,
    iOS,
    Amazon,
    GooglePlay,
    Samsung,
    OperaAndroid
}

[System.Serializable]
public enum EscType {
	None,	// We are not using Esc for anything
	Menu,	// We are using Esc for the menu
	Back
}

// Weather data
[System.Serializable]
public enum e_season
{
	/// <summary>
	/// Member names are compared as strings with profile.s_season, and All matches any season in
	/// weatherParticle, so renaming a member breaks matching.
	/// </summary>
	All,
	Spring,
	Summer,
	Fall,
	Winter,
}
[System.Serializable]
public enum e_weather
{
	/// <summary>
	/// Names must equal profile.s_weather values; All matches any weather.
	/// </summary>
	All,
	Sunny,
	Fog,
	Storm,
	Rainbow,
	Blizzard,
	Rain,
	Snow,
}

// Music data
[System.Serializable]
public enum e_playTypes
{
	Once,
	Loop,
}

// Enums for dem splines 

[System.Serializable]
public enum eOrientationMode { NODE, TANGENT }
[System.Serializable]
public enum eEndPointsMode { AUTO, AUTOCLOSED, EXPLICIT }
[System.Serializable]
public enum eWrapMode { ONCE, LOOP }

[System.Serializable]
internal enum AnswerPhase
{
	MoveToCloud,
	SureToMoveToCloud,

	RemoveLocal,
	SureToRemoveLocal,

	ClearCloud
}
