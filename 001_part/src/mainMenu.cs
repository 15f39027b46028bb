/*
 * Runs the title screen with Unity's immediate-mode GUI. Start caches the screen size, reads the
 * last-used slot index from PlayerPrefs and checks whether that slot's save exists in a
 * platform-specific store. It also builds a row of cloud tiles. Each OnGUI call draws the
 * background, scrolls the clouds left and opens a window whose WindowFunction draws the menu
 * buttons. A clicked button starts a coroutine that plays the click sound, waits for its length,
 * then loads the game or swaps which menu object is active. The save-exists flag from Start
 * decides whether Continue and Load can be clicked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One scrolling cloud: its current horizontal position in GUI units and the texture drawn there.
/// </summary>
[System.Serializable]
public class Cloud
{
	public float f_x;
	public Texture t_cloud;
}

[System.Serializable]
public class mainMenu : MonoBehaviour
{
	public GameObject prof;
	public GameObject go_main;
	public GameObject go_load;
	public GameObject go_creditsMenu;
	
	public Texture t_background;
	public Texture t_headerHiRes;
	public Texture t_headerIconHiRes;
	public Texture t_headerLowRes;
	public Texture[] t_cloudHiRes;
	public Texture[] t_cloudLowRes;
	
	public GUISkin skin;
	
	public GameObject go_smoke;
	
	private profile properties;
	
	private int i_width;
	private int i_height;

	/// <summary>
	/// Filled once in Start with i_maxIdx + 1 entries; OnGUI indexes it over the same 0..i_maxIdx
	/// range, so both loops must keep matching bounds.
	/// </summary>
	private List<Cloud> o_clouds = new List<Cloud>();
	private Cloud o_cloud;
	private int i_maxIdx;
	
	private GameObject go_levelLoader;
	private int i_saveIdx;
	
	private bool b_currentSaveFileExists;
	private string s_path;		
	
	public GameObject go_interstitialHandler;

	
	public void Start()
	{
		go_levelLoader = GameObject.Find("LevelLoader");
		properties = (profile)prof.GetComponent(typeof(profile));

		i_width = Screen.width;
		i_height = Screen.height;			
		
		if(global.b_screenScaleMod){i_width = global.i_modWidth; i_height = global.i_modHeight;}
		
		// Integer division gives the number of whole 256-wide tiles: a width of 1000 gives 3, so
		// clouds 0..3 are made, and the last starts at 768.
		i_maxIdx = i_width / 256;
		
		// GetInt returns 0 when the key is missing, so slot 0 is checked by default.
		i_saveIdx = PlayerPrefs.GetInt("i_currentSaveIdx");
		
		// These checks run in sequence, so a later match overwrites an earlier one; the Android
		// check comes last and wins on Android. If nothing matches, the flag stays false.
		if(profile.e_publisher == Publisher.None) b_currentSaveFileExists = File.Exists(Application.dataPath + "/save" + i_saveIdx + ".dat"); //без издателя - файл в папке данных
		if(profile.e_publisher == Publisher.Steam) b_currentSaveFileExists = SteamAPI.CloudExists("save" + i_saveIdx + ".dat"); //Steam - проверяем облако
		if(profile.e_publisher == Publisher.Apple) //ищем файл в Library домашней папки
		{
			s_path = System.Environment.GetEnvironmentVariable ("HOME");
			s_path += "/Library/Secret of the Magic Crystals";
			b_currentSaveFileExists = File.Exists(s_path + "/save" + i_saveIdx + ".dat");
		}
		if(profile.e_publisher == Publisher.Google) b_currentSaveFileExists = PlayerPrefs.HasKey("save" + i_saveIdx + ".dat"); //сохранение хранится в PlayerPrefs
		if(profile.e_publisher == Publisher.iOS) b_currentSaveFileExists = File.Exists(Application.persistentDataPath + "/save" + i_saveIdx + ".dat"); //ищем файл в persistentDataPath
		if(profile.b_isAndroid) b_currentSaveFileExists = File.Exists(Application.persistentDataPath + "/save" + i_saveIdx + ".dat");
		
		
		//задаем параметры облакам и добавляем их в список
		for(int i = 0; i <= i_maxIdx; i++)
		{
			o_cloud = new Cloud();
			if(profile.b_hiRes)
			{
				o_cloud.f_x = 256 * i; //начальная позиция по x
				// The integer overload of Random.Range excludes the upper bound, giving indices 0
				// to 3, so both cloud arrays need at least four textures.
				o_cloud.t_cloud = t_cloudHiRes[Random.Range(0, 4)]; //случайная текстура облака
			}else
			{
				// Low-res clouds keep f_x at 0, and OnGUI draws and moves clouds only in hi-res
				// mode.
				o_cloud.t_cloud = t_cloudLowRes[Random.Range(0, 4)];
			}
			
			o_clouds.Add(o_cloud); //добавляем в список
		}
		
		if(go_interstitialHandler != null) go_interstitialHandler.SendMessage("DisplayInterstitial"); //если есть обработчик - отправляем сообщение
	}
	
	public void OnGUI()
	{
		GUI.skin = skin;
		
		// Scaling is applied before any drawing, so every rectangle after it is in the modded
		// design size set in Start.
		if(global.b_screenScaleMod) GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0, 0));
		
		// A height of width × 0.75 keeps the background at 4:3; for a 1024-wide screen it is 768
		// tall.
		GUI.DrawTexture (new Rect(0, 0, i_width, i_width * 0.75f), t_background); //фон - податливый на скейлинг
		
		for(int i = 0; i <= i_maxIdx; i++)
		{
			if(profile.b_hiRes)
			{
				Graphics.DrawTexture(new Rect(o_clouds[i].f_x, 0, 256, 128), o_clouds[i].t_cloud);
				// The step is per OnGUI call, not per second, so the speed depends on how often
				// GUI events arrive.
				o_clouds[i].f_x -= 0.05f; //облако сдвигается влево
				
				if(o_clouds[i].f_x > -256)
				{
					
				}else //облако ушло за экран - переносим вправо
				{
					// Once a cloud is fully off the left edge (f_x at or below -256), it jumps to
					// the rightmost tile; with a width of 1024 that is x = 1024.
					o_clouds[i].f_x = 256 * i_maxIdx;
				}
			}
		}
		
		 //определяем окно для графических интерфейсных действий объекта с координатами и задаем пустой буфер
		GUI.Window(10, new Rect(0, 0, i_width, i_height), WindowFunction, string.Empty, "windowEmpty");
	}
	
	public void OnEnable()
	{
		// Smoke is tied to this menu's lifetime; OnDisable below switches it off again and checks
		// for null first.
		go_smoke.SetActive(true); //включаем по умолчанию перманентный дым из трубы
	}
	
	public void OnDisable()
	{
		if(go_smoke != null) go_smoke.SetActive(false);
	}
	
	public void WindowFunction (int windowID) 
	{
		if(profile.b_hiRes)
		{
			// There are two layouts. Taller screens space the buttons 80 apart; screens of 640 or
			// less use 75 and a shorter box.
			if(i_height > 640) //если основное разрешение выше 640 пикселей
			{
				GUI.BeginGroup (new Rect(i_width / 2 - 275, i_height / 2 - 350, 550, 660));
				GUI.Box (new Rect(0, 220, 550, 440), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(19, 36, 512, 256), t_headerHiRes);
				Graphics.DrawTexture(new Rect(151, 0, 248, 230), t_headerIconHiRes);
				GUI.Label (new Rect(0, 220, 550, 65), dictionary.GetWord("M_Title01", profile.language, 2));
					
				// Only Continue and Load are gated, by the save check and the demo flag.
				// GUI.enabled is set back to true after each one so the state does not spread to
				// New Game or Credits.
				GUI.enabled = b_currentSaveFileExists; //кнопка доступна, только если есть сохранение
					if(profile.b_demo) GUI.enabled = false; //в демо кнопка недоступна
					if (GUI.Button (new Rect(40, 305, 470, 70), dictionary.GetWord("M_Continue", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(ContinueMenu()); //продолжить игру
					}
					GUI.enabled = true;
				
					if (GUI.Button (new Rect(40, 385, 470, 70), dictionary.GetWord("M_NewGame", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(NewGameMenu());
					}
				
					GUI.enabled = b_currentSaveFileExists;
					if(profile.b_demo) GUI.enabled = false;
					if (GUI.Button (new Rect(40, 465, 470, 70), dictionary.GetWord("M_LoadGame", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(LoadMenu());
					}
				
					GUI.enabled = true;
					if (GUI.Button (new Rect(40, 545, 470, 70), dictionary.GetWord("M_Credits", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(CreditsMenu());
					}
				GUI.EndGroup ();
				GUI.enabled = true;
			}else //если разрешение 640 пикселей и ниже
			{
				// For a height of 640 the group top is 320 − 345 = −25, so it starts slightly
				// above the screen edge.
				GUI.BeginGroup (new Rect(i_width / 2 - 275, i_height / 2 - 345, 550, 635)); //уменьшились по высоте обработки под меньшее разрешение
				GUI.Box (new Rect(0, 220, 550, 415), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(19, 36, 512, 256), t_headerHiRes);
				Graphics.DrawTexture(new Rect(151, 0, 248, 230), t_headerIconHiRes);
				GUI.Label (new Rect(0, 220, 550, 65), dictionary.GetWord("M_Title01", profile.language, 2));
				
				GUI.enabled = b_currentSaveFileExists;
					if(profile.b_demo) GUI.enabled = false;
					if (GUI.Button (new Rect(40, 300, 470, 70), dictionary.GetWord("M_Continue", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(ContinueMenu());
					}
					GUI.enabled = true;
				
					if (GUI.Button (new Rect(40, 375, 470, 70), dictionary.GetWord("M_NewGame", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(NewGameMenu());
					}
				
					GUI.enabled = b_currentSaveFileExists;
					if(profile.b_demo) GUI.enabled = false;
					if (GUI.Button (new Rect(40, 450, 470, 70), dictionary.GetWord("M_LoadGame", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(LoadMenu());
					}
				
					GUI.enabled = true;
					if (GUI.Button (new Rect(40, 525, 470, 70), dictionary.GetWord("M_Credits", profile.language, 2), "buttonEmpty"))
					{
						StartCoroutine(CreditsMenu());
					}
				GUI.EndGroup ();
				GUI.enabled = true;
			}
		}
	}
		
	/// <summary>
	/// Each of these coroutines waits for the click clip's returned length so the sound plays
	/// before the menu changes.
	/// </summary>
	public IEnumerator ContinueMenu()
	{
		float f_length;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		// Uses the same slot index whose save file was checked in Start.
		properties.LoadGame(i_saveIdx);
	}
	
	public IEnumerator NewGameMenu()
	{
		float f_length;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		
		go_main.SetActive(true);
		// The coroutine has no further yield, so the lines after this one still run in the same
		// step even though the object is now inactive.
		this.gameObject.SetActive(false);
		GameObject.Find("MusicCenter").SendMessage("IntroMusic");
	}
	
	public IEnumerator LoadMenu()
	{
		float f_length;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		
		go_load.SetActive(true);
		this.gameObject.SetActive(false);
	}
	
	public IEnumerator CreditsMenu()
	{
		float f_length;
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		
		go_creditsMenu.SetActive(true);
		this.gameObject.SetActive(false);
	}
}
