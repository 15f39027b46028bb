/*
 * Shows one modal dialog at a time: a paged tutorial, a notice with OK, a yes/no question, or a
 * choice with Prev, Next, OK and Cancel. Each Init method parses its string into a title and pages
 * and calls Open. Open also drops the registered caller, so RegisterCaller must be called after
 * the Init call. OnGUI draws while any page is loaded. Reply empties the pages to close the
 * dialog, then sends the answer message to the caller.
 */
using UnityEngine;

// the dialog of object "Tutorial": tutorial pages, notices and yes/no questions; it answers the caller registered with it
[System.Serializable]
public class tutorial : MonoBehaviour
{
	public GUISkin skin;

	private string s_title = string.Empty;
	private string[] s_pages = new string[0];
	private int i_page;
	private bool b_yesNo;
	private bool b_ok;
	private bool b_select;
	private bool b_prevEnabled;
	private bool b_nextEnabled;
	private System.Collections.Generic.List<competitorHorse> o_competitors = new System.Collections.Generic.List<competitorHorse>();
	private GameObject go_caller;
	/// <summary>
	/// The layout size is the screen's, or the scaled layout size when screen scaling is on,
	/// because OnGUI then scales the drawing by the same factor.
	/// </summary>
	private int i_width;
	private int i_height;

	void Start()
	{
		i_width = Screen.width;
		i_height = Screen.height;
		if (@global.b_screenScaleMod)
		{
			i_width = @global.i_modWidth;
			i_height = @global.i_modHeight;
		}
	}

	void Open(string as_title, string[] as_pages, bool ab_yesNo, bool ab_ok)
	{
		s_title = as_title;
		s_pages = as_pages;
		i_page = 0;
		b_yesNo = ab_yesNo;
		b_ok = ab_ok;
		b_select = false;
		go_caller = null;
	}

	// the title, then the pages, separated by '*'
	public void InitTutorialPages(string as_pages)
	{
		// "Help*first*second" gives the title "Help" and two pages. A string without '*' yields no
		// pages, so the dialog stays closed.
		string[] s_parts = as_pages.Split('*');
		string[] s_texts = new string[s_parts.Length - 1];
		System.Array.Copy(s_parts, 1, s_texts, 0, s_texts.Length);
		Open(s_parts[0], s_texts, false, false);
	}

	// one page, as "title;text"
	public void InitTutorial(string as_text)
	{
		// Splitting into at most two parts lets the text itself contain ';'.
		string[] s_parts = as_text.Split(new char[] { ';' }, 2);
		Open(s_parts[0], new string[] { s_parts[1] }, false, false);
	}

	// a notice with OK, as "title;text"
	public void InitAttention(string as_text)
	{
		string[] s_parts = as_text.Split(new char[] { ';' }, 2);
		Open(s_parts[0], new string[] { s_parts[1] }, false, true);
	}

	// the question, as "title;text"
	public void InitYesNo(string as_question)
	{
		// Only the first and last parts are used: "Q" alone gives an empty title and the text "Q",
		// while "A;B;C" gives the title "A" and the text "C".
		string[] s_parts = as_question.Split(';');
		Open(s_parts.Length > 1 ? s_parts[0] : string.Empty, new string[] { s_parts[s_parts.Length - 1] }, true, false);
	}

	// the upgrade question, as "type;level;building;title;info;price;question;level word"
	public void InitUpgrade(string as_text)
	{
		string[] s_parts = as_text.Split(';');
		// "Stable;2;Barn;Upgrade;More room;500;Buy?;Level" gives the title "Upgrade - Barn" and
		// the lines "Level 2", "More room", "500" and "Buy?".
		Open(s_parts[3] + " - " + s_parts[2], new string[] { s_parts[7] + " " + s_parts[1] + "\n" + s_parts[4] + "\n" + s_parts[5] + "\n" + s_parts[6] }, true, false);
	}

	// a training to choose, as "title;name;text": Prev and Next ask the caller for another, OK and Cancel answer SetAnswer
	public void InitSelectTraining(string as_text)
	{
		string[] s_parts = as_text.Split(new char[] { ';' }, 3);
		Open(s_parts[0] + " - " + s_parts[1], new string[] { s_parts[2] }, false, false);
		b_select = true;
	}

	// a quest to choose, as "title;name;text;done before;gold;time"
	public void InitSelectQuest(string as_text)
	{
		string[] s_parts = as_text.Split(';');
		Open(s_parts[0] + " - " + s_parts[1], new string[] { s_parts[2] + "\n" + s_parts[4] + " " + dictionary.GetWord("M_Gold", profile.language, 2) + (s_parts[3] == "True" ? "\n" + dictionary.GetWord("M_QuestDone", profile.language, 2) : string.Empty) }, false, false);
		b_select = true;
	}

	// a derby to choose, as "title;name;text", with its ten horses
	public void InitSelectDerby(string as_text)
	{
		string[] s_parts = as_text.Split(new char[] { ';' }, 3);
		string s_horses = string.Empty;
		// The horses come from the last RegisterCompetitors call, so that call must come first.
		foreach (competitorHorse o_horse in o_competitors)
			s_horses += "\n" + o_horse.s_name;
		Open(s_parts[0] + " - " + s_parts[1], new string[] { s_parts[2] + s_horses }, false, false);
		b_select = true;
	}

	public void RegisterCompetitors(System.Collections.Generic.List<competitorHorse> ao_competitors)
	{
		o_competitors = ao_competitors;
	}

	public void EnablePrevBtn(bool ab_value)
	{
		b_prevEnabled = ab_value;
	}

	public void EnableNextBtn(bool ab_value)
	{
		b_nextEnabled = ab_value;
	}

	public void RegisterCaller(GameObject ago_caller)
	{
		go_caller = ago_caller;
	}

	public void ResetCaller()
	{
		go_caller = null;
	}

	void OnGUI()
	{
		// No pages means the dialog is closed; Reply empties them.
		if (s_pages.Length == 0) return;
		GUI.skin = skin;
		// A lower depth draws on top of GUI code that uses higher depth values.
		GUI.depth = -10;
		if (@global.b_screenScaleMod)
			GUIUtility.ScaleAroundPivot(new Vector2(@global.f_screenScale, @global.f_screenScale), new Vector2(0, 0));
		// Centres the 600 by 400 box on the layout size.
		GUI.BeginGroup(new Rect(i_width / 2 - 300, i_height / 2 - 200, 600, 400));
		GUI.Box(new Rect(0, 0, 600, 400), string.Empty, "boxGreen");
		GUI.Label(new Rect(20, 10, 560, 60), s_title, "label30YellowCenterFrame");
		GUI.Label(new Rect(30, 80, 540, 220), s_pages[i_page], "label20Yellow");
		if (b_select)
		{
			GUI.enabled = b_prevEnabled;
			if (GUI.Button(new Rect(20, 320, 64, 64), string.Empty, "buttonPrev")) go_caller.SendMessage("Prev");
			GUI.enabled = b_nextEnabled;
			if (GUI.Button(new Rect(100, 320, 64, 64), string.Empty, "buttonNext")) go_caller.SendMessage("Next");
			GUI.enabled = true;
			if (GUI.Button(new Rect(420, 320, 64, 64), string.Empty, "buttonOK")) Reply("SetAnswer", true);
			if (GUI.Button(new Rect(510, 320, 64, 64), string.Empty, "buttonCancel")) Reply("SetAnswer", false);
		}
		else if (b_yesNo)
		{
			if (GUI.Button(new Rect(60, 320, 200, 60), dictionary.GetWord("M_Yes", profile.language, 2), "buttonEmpty")) Reply("SetAnswer", true);
			if (GUI.Button(new Rect(340, 320, 200, 60), dictionary.GetWord("M_No", profile.language, 2), "buttonEmpty")) Reply("SetAnswer", false);
		}
		else if (b_ok)
		{
			if (GUI.Button(new Rect(268, 320, 64, 64), string.Empty, "buttonOK")) Reply("AnswerOK", null);
		}
		else
		{
			// The short-circuit draws Previous only from the second page on.
			if (i_page > 0 && GUI.Button(new Rect(20, 320, 180, 60), dictionary.GetWord("M_Previous", profile.language, 2), "buttonEmpty")) i_page--;
			// The last page shows Close instead of Next, and Close sends TutorialClose.
			if (i_page < s_pages.Length - 1)
			{
				if (GUI.Button(new Rect(400, 320, 180, 60), dictionary.GetWord("M_Next", profile.language, 2), "buttonEmpty")) i_page++;
			}
			else if (GUI.Button(new Rect(400, 320, 180, 60), dictionary.GetWord("M_Close", profile.language, 2), "buttonEmpty")) Reply("TutorialClose", null);
		}
		GUI.EndGroup();
	}

	// closes the dialog, then tells the caller
	void Reply(string as_message, object ao_value)
	{
		// The caller is kept locally and cleared before sending. This lets the receiver open a new
		// dialog and register itself again while it handles the answer. With no caller, the dialog
		// just closes.
		GameObject go_answer = go_caller;
		s_pages = new string[0];
		go_caller = null;
		if (go_answer != null) go_answer.SendMessage(as_message, ao_value);
	}
}
