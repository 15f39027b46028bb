/*
 * Queues comma-separated notification strings and shows them one at a time as a banner in the
 * top-right corner, with an optional icon, sound and gold count-down. AddInfo appends to s_infos,
 * and Update starts the ShowInfo coroutine whenever the queue has entries, showing is allowed and
 * the level is active. ShowInfo sets the fields that OnGUI reads (icon, text, gold, fade direction
 * and offsets). It keeps b_show false until its banner has slid away, so banners never overlap.
 * The component persists across scene loads, so queued entries carry over between levels.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class showInfo : MonoBehaviour
{
	/// <summary>
	/// Pending entries in the form "icon,goldFlag,text[,more]", taken from the front. ShowInfo
	/// reads fields 1 and 2 without checking, so each entry needs at least three fields.
	/// </summary>
	private UnityScript.Lang.Array s_infos;

	private GameObject prof;

	private profile properties;

	/// <summary>
	/// Allows the next entry to start. It is false from the start of ShowInfo until its final step.
	/// </summary>
	private bool b_show;

	private Texture t_infoIcon;

	private string s_infoText;

	private bool b_gui;

	private float f_guiAlpha;

	/// <summary>
	/// 1 fades the banner in, -1 fades it out, and any other value leaves f_guiAlpha unchanged.
	/// </summary>
	private int i_guiFadeDirection;

	/// <summary>
	/// Downward slide of the banner while it fades out, in pixels. It grows at i_ySpeed pixels per
	/// second.
	/// </summary>
	private float f_yOffset;

	private int i_ySpeed;

	private bool b_active;

	private string s_gold;

	/// <summary>
	/// -1 draws the plain text label. Zero or more draws the gold label, and during the count-down
	/// it holds the amount still to be paid.
	/// </summary>
	private int i_gold;

	public GUISkin skin;

	/// <summary>
	/// Extra top margin that ShowInfo picks from the level name and the screen height.
	/// </summary>
	private float f_iOSoffset;

	private int i_width;

	private int i_height;

	public showInfo()
	{
		s_infos = new UnityScript.Lang.Array();
		b_show = true;
	}

	public virtual void Start()
	{
		i_width = Screen.width;
		i_height = Screen.height;
		// With screen scaling on, layout uses the modded size so it matches the scaled GUI matrix
		// in OnGUI.
		if (global.b_screenScaleMod)
		{
			i_width = global.i_modWidth;
			i_height = global.i_modHeight;
		}
		// Keeps the queue and any running banner alive across scene loads. OnLevelWasLoaded then
		// re-checks b_active.
		UnityEngine.Object.DontDestroyOnLoad(this);
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
	}

	public virtual void Update()
	{
		if (s_infos.length > 0 && b_show && b_active)
		{
			// ShowInfo clears b_show before its first yield, which runs inside this call, so the
			// next frame does not start a second banner.
			StartCoroutine_Auto(ShowInfo());
		}
		if (i_ySpeed > 0)
		{
			f_yOffset += (float)i_ySpeed * Time.deltaTime;
		}
	}

	public virtual void OnGUI()
	{
		int textWidth = default(int);
		if (!b_gui)
		{
			return;
		}
		if (global.b_screenScaleMod)
		{
			// Scales about the top-left corner so the fixed pixel layout below fits the modded
			// resolution.
			GUIUtility.ScaleAroundPivot(new Vector2(global.f_screenScale, global.f_screenScale), new Vector2(0f, 0f));
		}
		GUI.skin = skin;
		guiGlobal.SetAlpha(f_guiAlpha);
		if (i_guiFadeDirection == 1)
		{
			f_guiAlpha = guiGlobal.Fade(i_guiFadeDirection, 1, f_guiAlpha, 0.5f);
		}
		if (i_guiFadeDirection == -1)
		{
			f_guiAlpha = guiGlobal.Fade(i_guiFadeDirection, 0, f_guiAlpha, 2f);
		}
		// The 800 px group starts 820 px from the right edge, which leaves a 20 px right margin.
		GUI.BeginGroup(new Rect((float)(i_width - 820), f_iOSoffset + 165f + f_yOffset, 800f, 128f));
		if (t_infoIcon != null)
		{
			GUI.Label(new Rect(700f, 0f, 87f, 87f), t_infoIcon);
		}
		if (i_gold >= 0)
		{
			// The box ends at x=690, left of the icon at 700, and pads the text by 20 px on each
			// side. For a 200 px text the box spans 450–690 and the label spans 470–670. Width is
			// measured on gold then text but drawn as text then gold, which uses the same
			// characters.
			textWidth = (int)GUI.skin.GetStyle("labelUpgrade30Yellow").CalcSize(new GUIContent(s_gold + " " + s_infoText)).x;
			if (textWidth > 0)
			{
				GUI.Box(new Rect((float)(690 - textWidth - 40), 15f, (float)(textWidth + 40), 60f), string.Empty, "frameBox");
				GUI.Label(new Rect((float)(690 - textWidth - 20), 28f, (float)textWidth, 80f), s_infoText + " " + s_gold, "labelUpgrade30Yellow");
			}
		}
		else
		{
			textWidth = (int)GUI.skin.GetStyle("labelUpgrade30Yellow").CalcSize(new GUIContent(s_infoText)).x;
			if (textWidth > 0)
			{
				GUI.Box(new Rect((float)(690 - textWidth - 40), 15f, (float)(textWidth + 40), 60f), string.Empty, "frameBox");
				GUI.Label(new Rect((float)(690 - textWidth - 20), 28f, (float)textWidth, 80f), s_infoText, "labelUpgrade30Yellow");
			}
		}
		GUI.EndGroup();
	}

	public virtual void OnLevelWasLoaded(int ai_level)
	{
		// Entries stay queued in levels whose name contains "Training" and on "TitleMenu".
		b_active = !Application.loadedLevelName.Contains("Training") && Application.loadedLevelName != "TitleMenu";
		if (Application.loadedLevelName.Contains("Farm"))
		{
			// Refreshed only on Farm levels; elsewhere s_gold keeps its earlier value.
			s_gold = dictionary.GetWord("M_Gold", profile.language, 2);
		}
	}

	public virtual void AddInfo(string as_infoData)
	{
		s_infos.Add(as_infoData);
	}

	public virtual IEnumerator ShowInfo()
	{
		string[] parts = null;
		string infoData = null;
		string giftText = null;
		int i = default(int);
		int goldValue = default(int);
		int goldStep = default(int);
		string soundName = null;
		// Top margin is 0 on Farm levels, 60 on screens taller than 640 px and 20 otherwise.
		if (Application.loadedLevelName.Contains("Farm"))
		{
			f_iOSoffset = 0f;
		}
		else if (i_height > 640)
		{
			f_iOSoffset = 60f;
		}
		else
		{
			f_iOSoffset = 20f;
		}
		object obj = s_infos.Shift();
		if (!(obj is string))
		{
			obj = RuntimeServices.Coerce(obj, typeof(string));
		}
		infoData = (string)obj;
		parts = infoData.Split(","[0]);
		// A gold field of -1 marks a gold entry, which sets i_gold to 0 so OnGUI draws the gold
		// label. Any other value gives -1 and plain text.
		i_gold = ((UnityBuiltins.parseInt(parts[1]) != -1) ? (-1) : 0);
		b_show = false;
		if (parts[0] != string.Empty)
		{
			// The icon is loaded from Resources/Icons by the name in field 0.
			t_infoIcon = (Texture)Resources.Load(RuntimeServices.op_Addition("Icons/", parts[0]));
			switch (parts[0])
			{
			case "GoldMenu_icon":
				soundName = "Money_1";
				break;
			case "BlacksmithReady_icon":
				soundName = string.Empty;
				break;
			case "Derby1_icon":
				soundName = string.Empty;
				break;
			case "Derby2_icon":
				soundName = string.Empty;
				break;
			case "Derby3_icon":
				soundName = string.Empty;
				break;
			case "Derby4_icon":
				soundName = string.Empty;
				break;
			case "Derby5_icon":
				soundName = string.Empty;
				break;
			case "Derby6_icon":
				soundName = string.Empty;
				break;
			case "Derby7_icon":
				soundName = string.Empty;
				break;
			case "Derby8_icon":
				soundName = string.Empty;
				break;
			case "Derby9_icon":
				soundName = string.Empty;
				break;
			case "Derby10_icon":
				soundName = string.Empty;
				break;
			case "Quest_icon":
				soundName = string.Empty;
				break;
			case "Foundstone":
				soundName = string.Empty;
				break;
			case "StoryBook_icon":
				soundName = string.Empty;
				break;
			case "RecipeBook_icon":
				soundName = string.Empty;
				break;
			case "Grown-up_icon":
				soundName = string.Empty;
				break;
			case "Recovery_icon":
				soundName = string.Empty;
				break;
			case "Illness_icon":
				soundName = string.Empty;
				break;
			case "Rainbow_icon":
				soundName = "Money_1";
				break;
			case "Potion01_icon":
				soundName = string.Empty;
				break;
			case "Potion02_icon":
				soundName = string.Empty;
				break;
			case "Potion03_icon":
				soundName = string.Empty;
				break;
			case "Potion04_icon":
				soundName = string.Empty;
				break;
			case "Elixir_icon":
				soundName = string.Empty;
				break;
			case "Drug01_icon":
				soundName = string.Empty;
				break;
			case "Drug02_icon":
				soundName = string.Empty;
				break;
			case "Drug03_icon":
				soundName = string.Empty;
				break;
			case "Drug04_icon":
				soundName = string.Empty;
				break;
			case "Immune_icon":
				soundName = string.Empty;
				break;
			case "AutoSave_icon":
				soundName = string.Empty;
				break;
			case "ShowCompletedQuestGift":
				soundName = string.Empty;
				// Splitting on commas broke the gift text apart, so fields from 2 onward are
				// rejoined with ", " and sent to the profile object. Field 2 is then cleared, so
				// the banner shows no text.
				giftText = parts[2];
				for (i = 3; i < parts.Length; i++)
				{
					giftText = RuntimeServices.op_Addition(giftText, RuntimeServices.op_Addition(", ", parts[i]));
				}
				prof.SendMessage("ShowCompletedQuestGift", giftText);
				parts[2] = string.Empty;
				break;
			case "ShowCompletedDerbyGift":
				soundName = string.Empty;
				break;
			case "Herb01_icon_off":
				soundName = string.Empty;
				break;
			case "Herb02_icon_off":
				soundName = string.Empty;
				break;
			case "Herb03_icon_off":
				soundName = string.Empty;
				break;
			case "Herb04_icon_off":
				soundName = string.Empty;
				break;
			case "Herb05_icon_off":
				soundName = string.Empty;
				break;
			case "Herb06_icon_off":
				soundName = string.Empty;
				break;
			case "Herb07_icon_off":
				soundName = string.Empty;
				break;
			case "Herb08_icon_off":
				soundName = string.Empty;
				break;
			case "Herb09_icon_off":
				soundName = string.Empty;
				break;
			case "Metal01_icon_off":
				soundName = string.Empty;
				break;
			case "Metal02_icon_off":
				soundName = string.Empty;
				break;
			case "Metal03_icon_off":
				soundName = string.Empty;
				break;
			case "Metal04_icon_off":
				soundName = string.Empty;
				break;
			case "Metal05_icon_off":
				soundName = string.Empty;
				break;
			case "Metal06_icon_off":
				soundName = string.Empty;
				break;
			case "Metal07_icon_off":
				soundName = string.Empty;
				break;
			case "Metal08_icon_off":
				soundName = string.Empty;
				break;
			case "Metal09_icon_off":
				soundName = string.Empty;
				break;
			}
			// A clip is set and played here only where a case set a non-empty name: "Money_1" for
			// GoldMenu_icon and Rainbow_icon.
			if (soundName != string.Empty)
			{
				audio.clip = (AudioClip)Resources.Load(RuntimeServices.op_Addition("Sound/", soundName));
				audio.volume = profile.f_soundVolume;
				audio.Play();
			}
		}
		else
		{
			t_infoIcon = null;
		}
		goldValue = UnityBuiltins.parseInt(parts[1]);
		s_infoText = parts[2];
		b_gui = true;
		i_guiFadeDirection = 1;
		// The banner fades in and stays up for 2 s before the count-down or the fade-out.
		yield return new WaitForSeconds(2f);
		if (goldValue == -1)
		{
			// For gold entries, field 2 holds the amount. It is paid into profile.money in ten
			// equal steps 0.4 s apart while the label counts down, and the integer-division
			// remainder is added at the end. For example, 105 gives a step of 10, and the
			// remaining 5 is added last, for 105 in total.
			i_gold = UnityBuiltins.parseInt(parts[2]);
			goldStep = i_gold / 10;
			for (i = 10; i > 0; i--)
			{
				i_gold = i_gold - goldStep;
				profile.money += goldStep;
				s_infoText = RuntimeServices.op_Addition(string.Empty, i_gold);
				// Replays whatever clip the audio source currently holds.
				audio.Play();
				yield return new WaitForSeconds(0.4f);
			}
			profile.money += i_gold;
			i_gold = 0;
			s_infoText = "0";
			yield return new WaitForSeconds(0.2f);
		}
		i_guiFadeDirection = -1;
		// Fades out while sliding down at 70 px/s. After 2 s, about 140 px, the offset is reset
		// and the queue is unblocked.
		i_ySpeed = 70;
		yield return new WaitForSeconds(2f);
		i_ySpeed = 0;
		f_yOffset = 0f;
		b_show = true;
		b_gui = false;
	}

	public virtual void Main()
	{
	}
}
