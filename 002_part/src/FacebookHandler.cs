/*
 * Drives Facebook actions on Android through one scene instance: a caller picks an action with
 * StartActionFB, which stores it and then either runs it at once when the session is valid or
 * starts a read-permission login. While the component is enabled, the session and reauthorization
 * events carry the pending action forward. The first session with no FBreauthorized key in
 * PlayerPrefs asks for publish permission before the action runs. PerformActionFB then dispatches
 * on the stored action to post a link, scan the user's likes, or hand off to the screenshot
 * poster.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prime31;


public class FacebookHandler : MonoBehaviour
{
	public enum FacebookActions
	{
		None,
	    PostAchievement,
		GetLikes,
		PostScreenshot,
	}
	
	
	//instance
	private static FacebookHandler instance;
	/// <summary>
	/// Set in Awake, so it is null until this component has awoken, and it points to the most
	/// recently awakened one if several exist.
	/// </summary>
	public static FacebookHandler Instance
	{
		get { return instance; }	
	}
	
	
	//vars
	private FacebookActions en_actionFB;
	private Hashtable h_post;
	/// <summary>
	/// Guards sessionOpenedEvent so its permission or action step runs once per login attempt;
	/// CheckLoginFB resets it before each login.
	/// </summary>
	private bool b_sessionOpened;

	private string s_appIDtoLike = "YOUR_FACEBOOK_PAGE_ID";

#region Init and enable disable
	
	void Awake()
	{
		instance = this;
	}
		
	// Use this for initialization
	void Start()
	{
		en_actionFB = FacebookActions.None;
		h_post = new Hashtable();
	
		FacebookAndroid.init( true );
	}
	
	
	void OnEnable()
	{
		// Listen to the Facebook session events
		FacebookManager.sessionOpenedEvent			+= sessionOpenedEvent;
		FacebookManager.loginFailedEvent			+= loginFailedEvent;
		FacebookManager.reauthorizationFailedEvent	+= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
	}


	void OnDisable()
	{
		// Stop listening to the Facebook session events
		FacebookManager.sessionOpenedEvent			-= sessionOpenedEvent;
		FacebookManager.loginFailedEvent			-= loginFailedEvent;
		FacebookManager.reauthorizationFailedEvent	-= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
	}

#endregion


#region Handler

	private void PostMessageToFacebook( Hashtable ah_hash )
	{
		h_post.Clear();
		// The caller's table replaces the stored one, so PerformActionFB reads its caption and
		// description keys when posting.
		h_post = ah_hash;
		
		StartActionFB(FacebookActions.PostAchievement);
	}

	
	public void StartActionFB(FacebookActions newAction)
	{
		// The action is stored before login so the session callbacks can run it after the
		// asynchronous login finishes.
		en_actionFB = newAction;
		CheckLoginFB();
	}

	
	public void CheckLoginFB()
	{
		// Without a network nothing is sent, and the stored action stays set until a later call or
		// session event.
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			if( FacebookAndroid.isSessionValid() )
			{
				PerformActionFB();
			}
			else
			{
				b_sessionOpened = false;
				FacebookAndroid.loginWithReadPermissions( new[] { "email", "user_about_me", "user_likes" } );
			}
		}
		else
		{
			Debug.Log("FB -- No net");
		}
	}


	void sessionOpenedEvent()
	{
		Debug.Log("FB -- session opened");
		
		if(!b_sessionOpened)
		{
			b_sessionOpened = true;
			
			// Publish permission is requested only while the FBreauthorized key is absent;
			// reauthorizationSucceededEvent sets it, so later sessions go straight to the action.
			if( !PlayerPrefs.HasKey("FBreauthorized") )
			{
				FacebookAndroid.reauthorizeWithPublishPermissions( new[] { "publish_actions" }, FacebookSessionDefaultAudience.Everyone );
			}
			else
			{
				if(en_actionFB != FacebookActions.None)
				{
					PerformActionFB();
				}
			}
		}
	}
	
	
	void loginFailedEvent( P31Error ao_error )
	{
		Debug.Log("FB -- login failed" + ao_error);
		// Clearing the action stops a later session or reauthorization event from running it.
		en_actionFB = FacebookActions.None;
	}
	
	
	void reauthorizationSucceededEvent()
	{
		Debug.Log( "FB -- reauthorizationSucceededEvent" );
		PlayerPrefs.SetInt("FBreauthorized", 1);
		
		if(en_actionFB != FacebookActions.None)
		{
			PerformActionFB();
		}
	}
	
	
	void reauthorizationFailedEvent( P31Error error )
	{
		Debug.Log( "FB -- reauthorizationFailedEvent: " + error );
		en_actionFB = FacebookActions.None;
	}
	
	
	private void PerformActionFB()
	{
		switch(en_actionFB)
		{
			case FacebookActions.PostAchievement:
				// A missing key in h_post yields null, which concatenates as empty text.
				string s_message = h_post["caption"] + "\n" + h_post["description"];
				string s_url = "http://www.amazon.com/gp/mas/dl/android/com.examplegames.smc";
				string s_title = "Secret of the Magic Crystals";
				string s_image = "http://www.studio.example/facebook/logos/SMC-post.png";
				string s_caption = "Download from the Amazon Store!";
				
				Facebook.instance.postMessageWithLinkAndLinkToImage( s_message, s_url, s_title, s_image, s_caption, completionHandler );
				break;
			case FacebookActions.GetLikes:
				Facebook.instance.graphRequest("me/likes", HTTPVerb.GET, delegate( string error, object obj )
				{
					if(error != null)
					{
						return;	
					}
					if(obj == null)
					{
						return;	
					}
					
					Dictionary<string, object> dict = (Dictionary<string, object>)obj;
					List<object> datalist = new List<object>();
					
					// Only the data entry of the Graph response is read; without it the list stays
					// empty and no like is found.
					foreach(KeyValuePair<string, object> pair in dict)
					{
						if(pair.Key == "data")
						{
							datalist = (List<object>)pair.Value;
							break;
						}
					}
					for(int i=0;i<datalist.Count; i++)
					{
						Dictionary<string, object> inner = (Dictionary<string, object>)datalist[i];
						
						foreach(KeyValuePair<string, object> pair in inner)
						{
							if(pair.Key.ToString() == "id")
							{
								// Every liked page whose id equals s_appIDtoLike calls
								// OurPageLiked, once per match.
								if(pair.Value.ToString() == s_appIDtoLike)
								{
									SocialHandler.Instance.OurPageLiked();
								}
							}
						}
					}
					
					Debug.Log("end");
				});
				break;
			case FacebookActions.PostScreenshot:
				HorseScreenshot.Instance.PostToFacebook();
				break;
			default: break;
		}
	}
	
#endregion
	
	
#region CompletionHandler

	/// <summary>
	/// Result callback for link posts: errors go to the error log, and successful results are
	/// logged through Utils.logObject.
	/// </summary>
	void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject( result );
		}
	}

#endregion
  
}
