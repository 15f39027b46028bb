/*
 * Loads a language's text table and serves localized strings from a static hashtable; the table
 * has one entry per line, with fields split by '@'. Init picks the bundled TextAsset for a
 * language name, and Reload reads the matching file from the data folder; both then rebuild the
 * table through InitHashtable. GetWord looks up a label and returns one of its two stored fields.
 * Because the data is static and the object survives scene loads, the table keeps whatever was
 * loaded last. SetCaller and GetWord2 send a word back to a stored object by message.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class dictionary : MonoBehaviour
{
	public TextAsset ta_qdtsDB_EN;
	public TextAsset ta_qdtsDB_FR;
	public TextAsset ta_qdtsDB_ES;
	public TextAsset ta_qdtsDB_DE;
	public TextAsset ta_qdtsDB_HU;
	public TextAsset ta_qdtsDB_RU;
	
	private static string[] s_qdts=new string[]{};
	[System.NonSerialized]
	private static Hashtable h_data;
	[System.NonSerialized]
	private static GameObject go_caller;
	
	void Start()
	{
		// On ne détruit pas l'objet principal
		DontDestroyOnLoad(this);
	} // Start
	
	public void Init(object as_language)
	{
		// An unrecognised language name leaves s_qdts as it was, so the table is rebuilt from the
		// previous text.
		if(object.Equals(as_language,"english"))		s_qdts=ta_qdtsDB_EN.text.Split("\n"[0]);
		else if(object.Equals(as_language,"french"))	s_qdts=ta_qdtsDB_FR.text.Split("\n"[0]);
		else if(object.Equals(as_language,"spanish")) s_qdts=ta_qdtsDB_ES.text.Split("\n"[0]);
		else if(object.Equals(as_language,"german"))	s_qdts=ta_qdtsDB_DE.text.Split("\n"[0]);
		else if(object.Equals(as_language,"magyar"))	s_qdts=ta_qdtsDB_HU.text.Split("\n"[0]);
		else if(object.Equals(as_language,"russian"))	s_qdts=ta_qdtsDB_RU.text.Split("\n"[0]);
		
		InitHashtable();
	} // Init
	
	public static void InitHashtable()
	{
		string[] tempArray=new string[]{};
		string s_tempLine;
		
		h_data=new Hashtable();
		
		for(var idx=0;idx<s_qdts.Length;idx++)
		{
			s_tempLine=s_qdts[idx];
			tempArray=s_tempLine.Split("@"[0]);
			// Lines with any other field count are skipped. For "K@a@b@c" the key is "K" and the
			// value is "b@c"; a repeated key keeps its last line.
			if(tempArray.Length==4) h_data[tempArray[0]]=tempArray[2]+"@"+tempArray[3];
		} // loop
	} // InitHashtable
	
	public static string GetWord(string as_label,string as_language,int ai_columnIdx)
	{
		string s_value=string.Empty;
		string[] tempArray=new string[]{};
		string s_word=string.Empty;
		
		// Returned as is when the label is absent, e.g. "M_Back ERROR".
		s_word=as_label+" ERROR";
		
		// as_language is not read here; the result comes from whichever language was loaded last.
		s_value=(string)h_data[as_label];
		
		if((!string.IsNullOrEmpty(s_value))&&(s_value!=string.Empty)) 
		{
			tempArray=s_value.Split("@"[0]);
			// Column numbers start at 2: in the example above, 2 gives "b" and 3 gives "c".
			s_word=tempArray[ai_columnIdx-2];
			// CHANGING THE \n SYMBOLS TO \n AND PUT IT INTO A GUI.LABEL ... IT DOES THE TRICK
			s_word=s_word.Replace("\\n","\n");
		}
	
		return s_word;
	} // GetWord
	
	public static void Reload()
	{
		string str=null;
		string language;
		
		if(Application.isEditor)
		{
			language=profile.language;
			if(language=="english") str=Application.dataPath+"/qdtsDBunicode_EN.txt";
			else if(language=="french") str=Application.dataPath+"/qdtsDBunicode_FR.txt";
			else if(language=="spanish") str=Application.dataPath+"/qdtsDBunicode_ES.txt";
			else if(language=="german") str=Application.dataPath+"/qdtsDBunicode_DE.txt";
			else if(language=="russian") str=Application.dataPath+"/qdtsDBunicode_RU.txt";
			else if(language=="magyar") str=Application.dataPath+"/qdtsDBunicode_HU.txt";
		}
		else
		{
			language=profile.language;
			
			if(language=="english") str=Application.dataPath+"/qdtsDBunicode_EN.txt";
			else if(language=="french") str=Application.dataPath+"/qdtsDBunicode_FR.txt";
			else if(language=="spanish") str=Application.dataPath+"/qdtsDBunicode_ES.txt";
			else if(language=="german") str=Application.dataPath+"/qdtsDBunicode_DE.txt";
			else if(language=="russian") str=Application.dataPath+"/qdtsDBunicode_RU.txt";
			else if(language=="magyar") str=Application.dataPath+"/qdtsDBunicode_HU.txt";
		}
			
		s_qdts=File.ReadAllLines(str);
		InitHashtable();
	} // Reload
	
	public void SetCaller(GameObject ago_caller)
	{
		go_caller=ago_caller;
	} // SetCaller
	
	public void GetWord2(string as_label)
	{
		string s_value;
		
		s_value=GetWord(as_label,"english",2);
		// go_caller must be set through SetCaller before this call.
		go_caller.SendMessage("SendWord",s_value);
	} // GetWord2
} // CLASS
