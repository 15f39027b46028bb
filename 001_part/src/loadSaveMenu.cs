using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shared slot window whose GameObject name, "LoadMenu" or "SaveMenu", picks the mode in Start.
/// Slots 0–4 are manual and slot 5 is the autosave.
/// </summary>
[System.Serializable]
public class loadSaveMenu : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	
	private bool b_isLoad = false;
	private string s_headerLabel;
	private int i_loadSaveIdx;
	private bool b_newGame;
	private bool b_buttonsEnabled = true;
	private bool b_backEnabled = false;
	private Texture t_headerIcon;
	private bool b_clicked = false;
	
	public GUISkin skin;
	public GameObject go_parent;
	public Texture t_background;
	public Texture t_headerHiRes;
	public Texture t_loadHeaderIconHiRes;
	public Texture t_saveHeaderIconHiRes;
	public Texture t_girl;
	public Texture t_boy;

	private string s_menuLabel;
	
	private int i_width;
	private int i_height;
	
	public void Start() //славное меню старта
	{
		i_width = Screen.width; //ширина экрана
		i_height = Screen.height; //высота экрана
		
		if(global.b_screenScaleMod){i_width = global.i_modWidth; i_height = global.i_modHeight;} //задаем соотношение ширины и высоты общего экрана
		
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));

		// 6 means no slot is chosen. OnGUI acts only on 0–5, and it resets to 6 after a load or
		// save so each choice fires once.
		i_loadSaveIdx = 6; //6 - за пределом слотов сохранений
		if(this.name == "LoadMenu") //меню загрузки
		{
			b_isLoad = true;
			s_headerLabel = dictionary.GetWord("M_LoadGame", profile.language, 2); //смотрим название-заголовок кнопки из словаря
		}
		
		if(this.name == "SaveMenu")
		{
			b_isLoad = false;
			s_headerLabel = dictionary.GetWord("M_SaveGame", profile.language, 2); //смотрим название-заголовок кнопки из словаря
		}
		
		t_headerIcon = b_isLoad ? t_loadHeaderIconHiRes : t_saveHeaderIconHiRes; //выбираем активную закладку - загрузка или сохранение с "hi-res" разрешение
		s_menuLabel = dictionary.GetWord("M_Back", profile.language, 2);
	}
	
	public void OnGUI() //графическое изображение элементов
	{
		if(global.b_screenScaleMod) GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0, 0)); //собственно само масштабирование кнопок
		GUI.skin = skin; //подключаем скин
		
		GUI.Window(10, new Rect(0, 0, i_width, i_height), WindowFunction, string.Empty, "windowEmpty"); //настройка окна
		GUI.BringWindowToFront(10); //окно в переднем плане
		
		// Button() sets b_clicked and the index only after the click sound ends. b_newGame, set
		// under CharacterMenu, keeps a new game from also loading or saving here.
		if(b_clicked == true && i_loadSaveIdx < 6 && !b_newGame) //выбран слот, и это не новая игра
		{
			if(b_isLoad) //смотрим активность кнопки загрузки
			{
				properties.LoadGame(i_loadSaveIdx); //загружаем игру из выбранного слота
				i_loadSaveIdx = 6; //сбрасываем индекс
			} else //если выбрано "сохранить"
			{
				properties.SaveGame(i_loadSaveIdx); //сохраняем игру в выбранный слот
				
				i_loadSaveIdx = 6; //после сохранения возвращаем по дефолту число, 6 - за пределом слотов сохранений
				go_parent.SetActive(true); //активируем родительский диалог
				this.gameObject.SetActive(false); //пропадает и меню загрузки-сохранения
			}				
		}
	}
	
	/// <summary>
	/// Each time the menu is shown, the buttons come back, because Button() turns them off and
	/// DisableBackBtn hides the back button.
	/// </summary>
	public void OnEnable()
	{
		b_buttonsEnabled = true;
		b_backEnabled = true;
	}
	
	public void DisableBackBtn()
	{
		b_backEnabled = false;
	}
	
	public void WindowFunction (int windowID) 
	{
		int i_hour;
		int i_min;
		int seconds;
		string s_displayTime;
		string s_tempString;
		Texture t_display;
		string s_char;
		
		// Nothing is drawn unless profile.b_hiRes is set.
		if(profile.b_hiRes)
		{
			if(profile.currentBuilding == string.Empty)
			GUI.DrawTexture (new Rect(0, -global.f_bgOffsetY, i_width, i_width * 0.75f), t_background);
			
			if(i_height >= 768)
			{
				GUI.BeginGroup (new Rect(i_width / 2 - 275, i_height / 2 - 400, 550, 800)); 
				GUI.Box (new Rect(0, 200, 550, 525), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(19, 16, 512, 256), t_headerHiRes);
				Graphics.DrawTexture(new Rect(151, -20, 248, 230), t_headerIcon);
				
				GUI.Label (new Rect(0, 200, 550, 65), s_headerLabel);
				
				for(int i = 0; i <= 5; i++) //от 0 до 5
				{
					if(profile.h_saveData.ContainsKey("i_seconds" + i))
					{
						// The leading "0" lets an empty stored value parse as 0 and leaves digits
						// unchanged, e.g. "125" -> "0125" -> 125.
						seconds = int.Parse("0" + profile.h_saveData["i_seconds"+i]);
					}else
					{
						seconds = 0;
					}
					
					// Example: 3725 s gives i_hour 1, seconds 125 after the subtraction, and i_min
					// 2, shown as "01:02".
					i_hour = seconds / 3600;
					seconds -= i_hour * 3600;
					i_min = seconds / 60;
					
					// This is true only when the total was 0. For example, 3600 gives hour 1 and
					// seconds 0, and it shows "01:00".
					if(i_hour == 0 && seconds == 0)
					{
						s_displayTime = dictionary.GetWord("M_Empty", profile.language, 2);
					}else //набираем строку из двух значений - "чч:мм"
					{
						s_tempString = "0" + i_hour;
						// Keeps the last two characters: "05" stays, "012" becomes "12", and 123
						// hours show as "23".
						s_tempString = s_tempString.Substring(s_tempString.Length - 2, 2);
						s_displayTime = s_tempString + ":";
						s_tempString = "0" + i_min;
						s_tempString = s_tempString.Substring(s_tempString.Length - 2, 2);
						s_displayTime += s_tempString;
						
						// Read only for non-empty slots. Any value other than "Girl" shows the boy
						// icon.
						s_char = (string)profile.h_saveData["s_character"+i];
						
						//фича "вставки" изображения персонажа
						t_display = (s_char == "Girl") ? t_girl : t_boy;
						GUI.Label (new Rect(94, 280+(i * 68), 64*1, 64*1),t_display, "buttonEmpty");
					}
					
					if(i == 5) s_displayTime = "Auto"; //5 - автозагрузка
					
					// && binds before ||, so saving enables slots 0–4 and loading enables any slot
					// with a time, the autosave included.
					if(!b_isLoad && i != 5 || b_isLoad && (i_hour != 0 || seconds != 0))
					GUI.enabled = b_buttonsEnabled; //активация кнопки в случае активации сохранения или "загрузки" не автозагрузка
					else
					GUI.enabled = false; //выключение кнопки
					//автозагрузку нельзя перезаписать
					if(i==5 && !b_isLoad) GUI.enabled = false;
					//кнопка слота
					if (GUI.Button (new Rect(10, 280+(i * 68), 550 - 20, 80 - 10), s_displayTime, "buttonEmpty"))
					{
						StartCoroutine(Button(i));
					}
					GUI.enabled = true; //включаем кнопки обратно
				}
				
				//незаметная кнопка активной зоны размера 550 на 800, активируемая шаблоном пустой кнопки в темплейте "buttonEmpty"
				if (GUI.Button (new Rect(0, 0, 550, 800), string.Empty, "buttonEmpty"))
				{
				}
				GUI.EndGroup ();	
			}else //для экранов ниже 768 пикселей
			{
				GUI.BeginGroup (new Rect(i_width / 2 - 275, i_height / 2 - 345, 550, 700)); 
				GUI.Box (new Rect(0, 160, 550, 490), string.Empty, "boxGreen");
				Graphics.DrawTexture(new Rect(65, 12, 410, 205), t_headerHiRes);
				Graphics.DrawTexture(new Rect(176, -20, 198, 184), t_headerIcon);
				GUI.Label (new Rect(0, 150, 550, 65), s_headerLabel);
				
				for(int j = 0; j <= 5; j++)
				{
					if(profile.h_saveData.ContainsKey("i_seconds" + j))
					{
						seconds = int.Parse("0" + profile.h_saveData["i_seconds"+j]);
					}else
					{
						seconds = 0;
					}
					
					i_hour = seconds / 3600;
					seconds -= i_hour * 3600;
					i_min = seconds / 60;
					
					if(i_hour == 0 && seconds == 0)
					{
						s_displayTime = dictionary.GetWord("M_Empty", profile.language, 2);
					}else
					{
						s_tempString = "0" + i_hour;
						s_tempString = s_tempString.Substring(s_tempString.Length - 2, 2);
						s_displayTime = s_tempString + ":";
						s_tempString = "0" + i_min;
						s_tempString = s_tempString.Substring(s_tempString.Length - 2, 2);
						s_displayTime += s_tempString;
						
						s_char = (string)profile.h_saveData["s_character"+j];
						t_display = (s_char == "Girl") ? t_girl : t_boy;
					
						GUI.Label (new Rect(94, 225+(j * 65), 64*1.0f, 64*1.0f),t_display, "buttonEmpty");
					}
					
					if(j == 5) s_displayTime = "Auto";
					
					if(!b_isLoad && j != 5 || b_isLoad && (i_hour != 0 || seconds != 0))
					GUI.enabled = b_buttonsEnabled; //activate the button
					else
					GUI.enabled = false; //deactivate the button
					if (GUI.Button (new Rect(10, 225+(j * 65), 550 - 20, 80 - 10), s_displayTime, "buttonEmpty"))
					{
						StartCoroutine(Button(j));
					}
					GUI.enabled = true;
				}
				
				// This panel-sized invisible button takes clicks inside the panel, so the
				// full-screen back button drawn after it reacts only to clicks outside.
				if (GUI.Button (new Rect(0, 0, 550, 700), string.Empty, "buttonEmpty"))
				{
				}
				GUI.EndGroup ();	
			}
			
			if(b_backEnabled) //если есть обратная возможность
			{
				GUI.enabled = b_buttonsEnabled; //activate/deactivate exit button
				// The back button is 80 high above 640 pixels of height and 70 otherwise.
				if(i_height > 640) //если выше 640
				{
					GUI.BeginGroup(new Rect(7, i_height - 87,150,1 * 100));
					
					GUI.Box (new Rect(0,0,150,80), string.Empty, "boxRedLite02");
					if (GUI.Button (new Rect(0, 0, 150, 80), s_menuLabel, "label40YellowCenter"))
					{
						SendMessage("BtnEsc");
					}
					GUI.EndGroup();
				}else
				{
					GUI.BeginGroup(new Rect(7, i_height - 77,150,1 * 70));
					
					GUI.Box (new Rect(0,0,150,70), string.Empty, "boxRedLite02");
					if (GUI.Button (new Rect(0, 0, 150, 70), s_menuLabel, "label40YellowCenter"))
					{
						SendMessage("BtnEsc");
					}
					GUI.EndGroup();	
				}
				//невидимая кнопка на весь экран тоже посылает BtnEsc
				if (GUI.Button (new Rect(0, 0, i_width, i_height), string.Empty, "buttonEmpty"))
				{
					SendMessage("BtnEsc");
				}
				
				GUI.enabled = true;
			}
		}	
	}
	
	public IEnumerator Button(int ai_idx)
	{
		float f_length;
		// Buttons stay disabled from the first click until OnEnable, so a slot cannot be picked
		// twice while the sound plays.
		b_buttonsEnabled = false;
		gameObject.SendMessage("SetEscape", false, SendMessageOptions.DontRequireReceiver);
		
		f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		
		// The parent's name decides the path. Under CharacterMenu the slot becomes the new game's
		// slot, and NewGame runs before the index is stored.
		if (go_parent.name == "CharacterMenu") //если родитель - меню выбора персонажа
		{
			Debug.Log("New Game."); //сообщение об старте игры - консоле
			properties.i_currentSaveIdx = ai_idx; //текуший слот есть индекс
			b_newGame = true; //новая игра истинно
			properties.NewGame(); //создание новой игры
		}
		
		i_loadSaveIdx = ai_idx; //выбранный слот
		b_clicked = true;
	}
}
