/*
 * Signs in to Google Play Game Services 1.5 seconds after Start and records success in
 * b_authenticated through the authentication events it listens to while enabled. Unlocking an
 * achievement or opening the achievements screen is requested only once that flag is set. Before
 * an unlock, the in-game achievement key is mapped to its Play Games ID.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class GPGHandler : MonoBehaviour
{
	private bool b_authenticated;

	private static Dictionary<string ,int> bh;

	void Start()
	{
		b_authenticated = false;
		// Invoke finds Authenticate by name and waits 1.5 seconds, so that method must keep its
		// name for sign-in to run.
		Invoke("Authenticate", 1.5f);
	}
	
	
	void Authenticate()
	{
		PlayGameServices.init( "YOUR_GOOGLE_CLIENT_ID", true, true, true );
		PlayGameServices.authenticate();
	}


	void OnEnable()
	{
		// Listen to the authentication events
		GPGManager.authenticationSucceededEvent		+= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent		+= authenticationFailedEvent;
	}


	void OnDisable()
	{
		// Stop listening to the authentication events
		GPGManager.authenticationSucceededEvent		-= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent		-= authenticationFailedEvent;
	}

	
	void authenticationSucceededEvent( string param )
	{
		b_authenticated = true;
		Debug.Log( "GPG -- authenticationSucceededEvent: " + param );
	}


	/// <summary>
	/// A failure only logs; b_authenticated stays false and no retry is made here, so achievement
	/// calls are skipped.
	/// </summary>
	void authenticationFailedEvent( string error )
	{
		Debug.Log( "GPG -- authenticationFailedEvent: " + error );
	}
	
	
	private void ReportAchievement(string s_id)
	{
		if(b_authenticated)
		{
			PlayGameServices.unlockAchievement(GetGoogleAchievementID(s_id), true);
		}
	}
	
	
	private void OpenAchievements()
	{
		if(b_authenticated)
		{
			PlayGameServices.showAchievements();
		}
	}

	
	/// <summary>
	/// Keys without a case fall through and return string.Empty, which is passed to
	/// unlockAchievement unchanged.
	/// </summary>
	private string GetGoogleAchievementID(string id)
	{
		string s_id = string.Empty;
		
		switch(id)
		{
			case "artery_smc_ac_01":
				s_id = "CgkI98fum-4TEAIQAQ";
				break;
			
			case "artery_smc_ac_02":
				s_id = "CgkI98fum-4TEAIQAg";
				break;
			
			case "artery_smc_ac_03":
				s_id = "CgkI98fum-4TEAIQAw";
				break;
			
			case "artery_smc_ac_04":
				s_id = "CgkI98fum-4TEAIQBA";
				break;
			
			case "artery_smc_ac_05":
				s_id = "CgkI98fum-4TEAIQBQ";
				break;
			
			case "artery_smc_ac_06":
				s_id = "CgkI98fum-4TEAIQBg";
				break;
			
			case "artery_smc_ac_07":
				s_id = "CgkI98fum-4TEAIQBw";
				break;
			
			case "artery_smc_ac_08":
				s_id = "CgkI98fum-4TEAIQCA";
				break;
			
			case "artery_smc_ac_09":
				s_id = "CgkI98fum-4TEAIQCQ";
				break;
			
			case "artery_smc_ac_10":
				s_id = "CgkI98fum-4TEAIQCg";
				break;
			
			case "artery_smc_ac_11":
				s_id = "CgkI98fum-4TEAIQCw";
				break;
			
			case "artery_smc_ac_12":
				s_id = "CgkI98fum-4TEAIQDA";
				break;
			
			case "artery_smc_ac_13":
				s_id = "CgkI98fum-4TEAIQDQ";
				break;
		}
		
		return s_id;
	}
}
