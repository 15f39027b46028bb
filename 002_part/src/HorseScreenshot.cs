/*
 * Captures an 800 by 600 picture from a dedicated camera, shows it in an IMGUI preview and lets
 * the player save it to the Android gallery or post it to Facebook. Open starts a capture that
 * moves s_state from wait to preview, and OnGUI draws only in preview; closing sets hidden and
 * sends Close to this object. Localized texts arrive one at a time from the Dictionary object
 * through a GetWord and SendWord handshake. Posting goes through FacebookHandler, which calls
 * PostToFacebook back once a session is ready.
 */
using UnityEngine;
using System.IO;
using Prime31;

public class HorseScreenshot : MonoBehaviour
{
	//instance
	private static HorseScreenshot instance;
	public static HorseScreenshot Instance { get { return instance;	} }
	
	
	//variables
	private string s_state;
	private int i_picWidth = 800;
	private int i_picHeight = 600;
	
	public Camera cam_facebook;
	private GameObject go_mainCam;
	public GUISkin gs_skin;
	
	//screenshots
	private Texture2D screenShot;
	private Texture2D screenShotPreview;
	/// <summary>
	/// Overlay effect on the capture camera, enabled only for the first of the two renders.
	/// </summary>
	private ScreenOverlay sc_overlay;
	
	//text
	private string s_save;
	private string s_post;
	private string s_saveSuccessTitle;
	private string s_saveSuccess;
	private string s_saveFailedTitle;
	private string s_saveFailed;
	private string s_postSuccessTitle;
	private string s_postSuccess;
	private string s_postMessage;
	/// <summary>
	/// Index 0 to 8 of the text being fetched; it picks both the key GetWord asks for and the field
	/// SendWord fills.
	/// </summary>
	private int i_textCounter;
	private GameObject go_dictionary;
	
	
	private int i_width;
	private int i_height;
	/// <summary>
	/// Marks a post started by PostToFacebook so completionHandler reacts only to that request.
	/// </summary>
	private bool b_myCall;
	
	
	void Awake()
	{
		instance = this;
	}
	

	void Start()
	{
		i_width = Screen.width;
		i_height = Screen.height;
		
		// With scaling on, layout uses the modified size, and OnGUI scales it around the top-left
		// corner by Global.f_screenScale.
		if(Global.b_screenScaleMod)
		{
			i_width = Global.i_modWidth;
			i_height = Global.i_modHeight;
		}
		
		s_state = "hidden";
		go_mainCam = GameObject.Find("Main Camera");
		sc_overlay = cam_facebook.gameObject.GetComponent<ScreenOverlay>();
		go_dictionary = GameObject.Find("Dictionary");
		GetWords();
	}
	
	
	void Open()
	{
		s_state = "wait";
		CreateScreenshot();
		GetWords();
	}
	
	
	void OnGUI()
	{
		GUI.depth = -1;
		GUI.skin = gs_skin;
		
		if(s_state == "preview")
		{
			if(Global.b_screenScaleMod)
			{
				GUIUtility.ScaleAroundPivot(new Vector2(Global.f_screenScale, Global.f_screenScale), new Vector2(0, 0));
			}
			
			// Centers a 500 by 550 panel; on a 1280 by 720 layout its corner is at 390, 85.
			GUI.BeginGroup(new Rect(i_width / 2 - 250, i_height / 2 - 275, 500, 550));
				GUI.Box(new Rect( 0, 0, 500, 550), string.Empty, "boxGreen");
				// Shows the capture taken without the overlay, while the overlaid screenShot is
				// the one saved or posted.
				GUI.DrawTexture( new Rect( 50, 50, 400, 300 ), screenShotPreview );
				GUI.Box(new Rect( 45 ,45, 410, 310), string.Empty, "boxPic");
			
				if(GUI.Button(new Rect( 50 ,380, 400, 45), s_save, "label40YellowCenter"))
				{
					s_state = "wait";
					if(go_mainCam != null)
						go_mainCam.SendMessage("SetSepia", false);
					SaveToDevice();
				}
				// The && skips drawing the post button unless profile.b_facebookEnabled is set.
				if(profile.b_facebookEnabled && GUI.Button(new Rect( 50 ,450, 400, 45), s_post, "label40YellowCenter"))
				{
					s_state = "wait";
					if(go_mainCam != null)
						go_mainCam.SendMessage("SetSepia", false);
					FacebookHandler.Instance.StartActionFB(FacebookHandler.FacebookActions.PostScreenshot);
				}
			GUI.EndGroup();
			
			// Full-screen invisible dismiss area; because IMGUI handles clicks in drawing order,
			// the panel buttons take their clicks first.
			if(GUI.Button(new Rect(0 ,0, i_width, i_height), string.Empty, "buttonNull"))
			{
				s_state = "hidden";
				
				SendMessage("Close");
				
				if(go_mainCam != null)
					go_mainCam.SendMessage("SetSepia", false);
				Destroy(screenShot);
				Destroy(screenShotPreview);
				screenShot = null;
				screenShotPreview = null;
			}
		}
	}
	
	
	private void CreateScreenshot()
	{
		if(screenShot != null)
		{
			Destroy(screenShot);
			screenShot = null;
		}
		if(screenShotPreview != null)
		{
			Destroy(screenShotPreview);
			screenShotPreview = null;
		}
		
		
		cam_facebook.gameObject.SetActive(true);
		sc_overlay.enabled = true;
		// One render texture with a 24-bit depth buffer serves both captures and is destroyed at
		// the end.
		RenderTexture texture = new RenderTexture(i_picWidth, i_picHeight, 24);
		cam_facebook.targetTexture = texture;
		screenShot = new Texture2D( i_picWidth, i_picHeight, TextureFormat.RGB24, false );
		cam_facebook.Render();
		// ReadPixels copies from the active render texture, so it must be set before reading.
		RenderTexture.active = texture;
		
		//capture with overlay
		screenShot.ReadPixels( new Rect( 0, 0, i_picWidth, i_picHeight ), 0, 0 );
		screenShot.Apply();
		
		sc_overlay.enabled = false;
		
		//capture without overlay
		screenShotPreview = new Texture2D( i_picWidth, i_picHeight, TextureFormat.RGB24, false );
		cam_facebook.Render();
		RenderTexture.active = texture;
		screenShotPreview.ReadPixels( new Rect( 0, 0, i_picWidth, i_picHeight ), 0, 0 );
		screenShotPreview.Apply();
			
			
		// Restoring targetTexture and the active render texture returns rendering to the screen
		// before the temporary texture is freed.
		cam_facebook.gameObject.SetActive(false);
		cam_facebook.targetTexture = null;
		RenderTexture.active = null;
		Destroy(texture);
		
		s_state = "preview";
	}
	
	
	private void GetWords()
	{
		go_dictionary.SendMessage("SetCaller", gameObject);
		i_textCounter = 0;
		GetWord();
	}
	

	private void GetWord()
	{
		switch(i_textCounter)
		{
			case 0:
				go_dictionary.SendMessage("GetWord2","ScreenShot_Save");
				break;
			case 1:
				go_dictionary.SendMessage("GetWord2","ScreenShot_SaveSuccessTitle");
				break;
			case 2:
				go_dictionary.SendMessage("GetWord2","ScreenShot_SaveSuccess");
				break;
			case 3:
				go_dictionary.SendMessage("GetWord2","ScreenShot_SaveFailedTitle");
				break;
			case 4:
				go_dictionary.SendMessage("GetWord2","ScreenShot_SaveFailed");
				break;
			case 5:
				go_dictionary.SendMessage("GetWord2","ScreenShot_Post");
				break;
			case 6:
				go_dictionary.SendMessage("GetWord2","ScreenShot_PostSuccessTitle");
				break;
			case 7:
				go_dictionary.SendMessage("GetWord2","ScreenShot_PostSuccess");
				break;
			case 8:
				go_dictionary.SendMessage("GetWord2","ScreenShot_PostMessage");
				break;
		}
	}
	
	
	private void SendWord(string as_word)
	{		
		// Stores the reply for the current counter, then requests the next key until all nine, 0
		// to 8, are filled.
		switch(i_textCounter)
		{
			case 0:
				s_save = as_word;
				break;
			case 1:
				s_saveSuccessTitle = as_word;
				break;
			case 2:
				s_saveSuccess = as_word;
				break;
			case 3:
				s_saveFailedTitle = as_word;
				break;
			case 4:
				s_saveFailed = as_word + ". Please make sure the app is enabled in your Settings / Privacy / Photos."; 
				break;
			case 5:
				s_post = as_word;
				break;
			case 6:
				s_postSuccessTitle = as_word;
				break;
			case 7:
				s_postSuccess = as_word;
				break;
			case 8:
				s_postMessage = as_word;
				break;
		}
		i_textCounter++;
		if(i_textCounter < 9)
		{
			GetWord();
		}
	}
	
	
	public void PostToFacebook()
	{
		byte[] imageData = screenShot.EncodeToPNG();
		Destroy(screenShot);
		
		b_myCall = true;	
		Facebook.instance.postImage( imageData, s_postMessage, completionHandler );
		
		// Closes the panel one second later without waiting for the upload; the result alert comes
		// from completionHandler.
		Invoke("PostMessageDelay", 1);
	}
	
	
	void PostMessageDelay()
	{
		s_state = "hidden";
		SendMessage("Close");
	}

	
	void SaveToDevice()
	{
		Debug.Log("HScr -- save called");
		string s_filename = saveScreenshotToSDCard();
		
		// The gallery save reads the file just written, and its result picks the success or
		// failure alert.
		bool b_success = EtceteraAndroid.saveImageToGallery( s_filename, "Picture from my horse" );
		Debug.Log("HScr -- tried to save, success: " + b_success);
		
		s_state = "hidden";
		SendMessage("Close");
		
		if(b_success)
		{
			EtceteraAndroid.showAlert( s_saveSuccessTitle, s_saveSuccess, "OK" );
		}
		else
		{
			EtceteraAndroid.showAlert( s_saveFailedTitle, s_saveFailed , "OK" );
		}
	}
	
	
	string saveScreenshotToSDCard()
	{
		Debug.Log("HScr -- save to card");
		byte[] bytes = screenShot.EncodeToPNG();
		Destroy( screenShot );
		string s_countKey = "Screenshots";
		
		// The counter starts at 1, and each save uses the current value and stores the next, so
		// the first file is SMC_screenshot_1.png and the second SMC_screenshot_2.png, across
		// sessions.
		if(!PlayerPrefs.HasKey(s_countKey))
		{
			PlayerPrefs.SetInt(s_countKey, 1);
		}	
		
		int screenshotsCount = PlayerPrefs.GetInt(s_countKey);
		
		PlayerPrefs.SetInt(s_countKey, screenshotsCount + 1);
		
		string filePath = Path.Combine(Application.persistentDataPath, "SMC_screenshot_" + screenshotsCount + ".png");
		
		File.WriteAllBytes(filePath, bytes);
		Debug.Log("HScr -- path: " + filePath);
		return filePath;
	}
	
	
	#region CompletionHandler
	
	void completionHandler( string error, object result )
	{
		// Callbacks arriving without b_myCall are ignored, and clearing it means one post shows
		// one alert.
		if(b_myCall)
		{
			b_myCall = false;
		
			if( error != null )
			{
				Debug.LogError( error );
				EtceteraAndroid.showAlert( "Post failed!", "Picture could not be posted to your facebook page. Please make sure the app is enabled in your Settings / Facebook" , "OK" );
			}
			else
			{
				Utils.logObject( result );
				EtceteraAndroid.showAlert( s_postSuccessTitle, s_postSuccess, "OK" );
			}
		}
	}
	
	#endregion
}
