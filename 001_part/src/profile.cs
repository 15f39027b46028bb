using UnityEngine;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// kept across level loads; the static fields hold the options and the farm's state, the instance
/// its buildings, stock and quests
/// </summary>
[System.Serializable]
public class profile : MonoBehaviour
{
	// build flags: the full desktop build
	public static bool b_demo = false;
	public static Publisher e_publisher = Publisher.None;
	public static bool b_isAndroid = false;
	public static bool b_hiRes = true;

	// options, kept by SaveOptions and read by LoadOptions
	public static string language = "english";
	public static float f_soundVolume = 1f;
	public static float f_musicVolume = 1f;
	public static bool b_tutorial = true;
	public static bool b_autoSave = true;
	public static bool b_facebookEnabled = false;
	public static float f_brightness = 0.5f;

	// state of the session
	public static bool b_ready = true;
	public static bool b_newGame = false;
	public static bool b_gui = true;
	public static bool b_horseAnimationsSetUp = false;
	public static bool b_wingAnimationsSetUp = false;
	public static string currentBuilding = string.Empty;
	public static string s_tutorialText = string.Empty;
	public static string currentTraining = string.Empty;
	public static bool b_clover = false;
	public static Boo.Lang.Hash h_saveData = new Boo.Lang.Hash();
	public static string[] itemProperties = new string[0];

	// state of the farm, kept in the save files
	public static bool b_final = false;
	public static bool b_gateOpen = false;
	public static string s_season = "Spring";
	public static string s_weather = "Sunny";
	public static string s_character = "Girl";
	public static int i_seconds = 0;
	public static int money = 0;
	/// <summary>
	/// boxes 1 to 12 hold the horses: the loops and the save start at 1, and box 0 is left empty
	/// </summary>
	public static string[] horsesProperties = NewBoxes();

	public int boxIdx = 1;
	public int horseNumber = 0;
	public int i_boxNumber = 1;
	public int stableLevel = 1;
	public int corralLevel = 1;
	public int granaryLevel = 1;
	public int blacksmithLevel = 1;
	public int wellLevel = 1;
	public int gateLevel = 1;
	public string[] s_itemInventory = new string[0];
	public string[] s_herbCombination = new string[0];
	public UnityScript.Lang.Array s_goodMixtures = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array s_completedQuests = new UnityScript.Lang.Array();
	public int i_crystals;
	public int i_currentSaveIdx;

	public GameObject g_horse;
	public GameObject go_item;
	public GameObject go_showInfo;
	public bool b_rainbow;
	public bool b_rainbowExist;
	public bool b_cloverExist;
	public Item o_currentIcon = new Item();
	public Item o_currentItem = new Item();
	public string s_currentItemName = string.Empty;

	// the item catalogue: one record a line, the 27 fields of charSheet; the recipes of the mortar and the anvil, "a,b,c,result" a line
	public TextAsset ta_itemDB;
	public TextAsset ta_recipes;
	public int i_startMoney = 1000;

	/// <summary>
	/// a field's index here is its index in a record split at commas (type 0, place 4, tempData
	/// 24); Drift and AwayAndIll pass over horse records with fewer than 27 fields
	/// </summary>
	static readonly string[] s_fieldNames = { "type", "superHorseType", "typeName", "prefab", "place", "gold", "counter", "items", "illness",
		"illnessCounter", "illnessCounterModifier", "level", "relaxRegeneration", "relax", "mood", "strength", "speed", "stamina", "dexterity",
		"reflex", "constitution", "temperamentum", "intelligence", "moodRegeneration", "tempData", "icon", "material" };
	// the play time of a season and of a weather, and the chance of a clover each second on the farm
	const int i_seasonLength = 600;
	/// <summary>
	/// 600 seconds a season and 120 a weather give five weather draws in each season and four
	/// seasons in 40 minutes
	/// </summary>
	const int i_weatherLength = 120;
	/// <summary>
	/// 0.01 a second is about one clover in 100 farm seconds while none is out
	/// </summary>
	const float f_cloverChance = 0.01f;
	// what a horse at home loses of its relax and mood each second, the share of its items' regeneration it gains, and the mood it breeds in
	const int i_decay = 1000;
	/// <summary>
	/// the decay empties a full 10,000,000 in 10,000 seconds; the items' regeneration counts at a
	/// hundredth, so items summing 150,000 add 1,500 a second
	/// </summary>
	const int i_regenerationShare = 100;
	/// <summary>
	/// NewColt gives a mood of 7,000,000 to 9,000,000, so only some new horses start able to breed
	/// </summary>
	const int i_breedingMood = 8000000;
	// the gate to the multiplayer race opens when the magic crystals of all five places (farm.ShowStone) are found
	const int i_allCrystals = 5;
	/// <summary>
	/// part 0 of a gene split at '-' is its head, so the pair of a part here sits at its index + 1
	/// </summary>
	static readonly string[] s_geneParts = { "Superhorse" };
	static readonly string[] s_seasons = { "Spring", "Summer", "Fall", "Winter" };
	static readonly string[] s_weathers = { "Sunny", "Fog", "Storm", "Rainbow", "Rain" };
	static readonly string[] s_winterWeathers = { "Sunny", "Fog", "Snow", "Blizzard" };
	/// <summary>
	/// slots 0 to 5; Awake reads the summary of each, and autosave always overwrites slot 5
	/// </summary>
	const int i_slots = 6;
	const int i_autoSaveSlot = 5;

	public void Awake()
	{
		DontDestroyOnLoad(this);
		// 0 when the key was never set
		i_currentSaveIdx = PlayerPrefs.GetInt("i_currentSaveIdx");
		guiGlobal.Init();
		// carriage returns are dropped so files with Windows line ends split the same; empty lines
		// give no record
		itemProperties = ta_itemDB.text.Replace("\r", string.Empty).Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		s_herbCombination = ta_recipes.text.Replace("\r", string.Empty).Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < i_slots; i++)
			ReadSummary(i);
		// the first tick comes one second after Awake, then one each second
		InvokeRepeating("PlayTime", 1f, 1f);
	}

	void Start()
	{
		// Start runs only once for an object kept across levels; Info and GrowColts need this
		// object
		go_showInfo = GameObject.Find("ShowInfo");
	}

	static string[] NewBoxes()
	{
		string[] s_boxes = new string[13];
		for (int i = 0; i < s_boxes.Length; i++)
			s_boxes[i] = string.Empty;
		return s_boxes;
	}

	// the play time runs in the game levels while the game is not paused
	void PlayTime()
	{
		// nothing counts while b_ready is false or no building is set
		if (b_ready && currentBuilding != string.Empty)
		{
			i_seconds++;
			GrowColts();
			Drift();
			AwayAndIll();
			// a season not in the list gives IndexOf -1, so the next one is Spring
			if (i_seconds % i_seasonLength == 0) s_season = s_seasons[(System.Array.IndexOf(s_seasons, s_season) + 1) % s_seasons.Length];
			// the season changes first: at 1,800 seconds from Spring it turns Winter, and that
			// second's weather comes from the winter list
			if (i_seconds % i_weatherLength == 0) NewWeather();
			// the counters above run in every level, the bonuses only on the farm
			if (!Application.loadedLevelName.Contains("Farm")) return;
			// a rainbow shows now and then in the rainbow weather until one is taken, a clover by chance
			if (s_weather == "Rainbow" && !b_rainbow && !b_rainbowExist)
			{
				// b_rainbowExist keeps another one from being drawn the next second;
				// OnLevelWasLoaded clears it
				b_rainbowExist = true;
				GameObject.Find("Farm").SendMessage("DrawBonus", "Rainbow");
			}
			if (!b_cloverExist && Random.value < f_cloverChance)
			{
				b_cloverExist = true;
				GameObject.Find("Farm").SendMessage("DrawBonus", "Clover");
			}
		}
	}

	// one of the weathers of the season; a rainbow weather brings a new rainbow
	void NewWeather()
	{
		string[] s_allowed = s_season == "Winter" ? s_winterWeathers : s_weathers;
		s_weather = s_allowed[Random.Range(0, s_allowed.Length)];
		// a taken rainbow may show again in a new rainbow weather; the winter weathers hold no
		// rainbow
		if (s_weather == "Rainbow") b_rainbow = false;
	}

	// a colt's counter runs down each second; at 0 it is a horse
	void GrowColts()
	{
		for (int i = 1; i < horsesProperties.Length; i++)
		{
			// once the record reads Horse it is passed over, so the grown-up message comes only
			// once
			if (!horsesProperties[i].StartsWith("Colt,")) continue;
			string[] s_fields = horsesProperties[i].Split(',');
			// field 6 is the counter; an empty or unreadable one reads 0, so the colt grows up on
			// the next tick
			int i_counter = ParseInt(s_fields[6]) - 1;
			s_fields[6] = Mathf.Max(i_counter, 0).ToString();
			if (i_counter <= 0) s_fields[0] = "Horse";
			horsesProperties[i] = string.Join(",", s_fields);
			if (i_counter > 0) continue;
			go_showInfo.SendMessage("AddInfo", "Grown-up_icon,0," + s_fields[2] + " " + dictionary.GetWord("M_GrownUp", language, 2));
			GameObject go_horseSelect = GameObject.Find("HorseSelect");
			// no message when the level has no HorseSelect object
			if (go_horseSelect != null) go_horseSelect.SendMessage("HorseGrownUp");
		}
	}

	// a horse away on a derby or a quest comes home when its counter has run down; an ill horse heals while its illness counter runs
	void AwayAndIll()
	{
		for (int i = 1; i < horsesProperties.Length; i++)
		{
			string[] s_fields = horsesProperties[i].Split(',');
			// short records and colts are skipped: colts neither heal nor come home
			if (s_fields.Length < s_fieldNames.Length || s_fields[0] != "Horse") continue;
			// an illness heals when its counter (field 9) runs from 1 to 0; a counter of 0 or less
			// leaves the illness as it is
			if (s_fields[8] != string.Empty && ParseInt(s_fields[9]) > 0)
			{
				s_fields[9] = (ParseInt(s_fields[9]) - 1).ToString();
				if (s_fields[9] == "0")
				{
					s_fields[8] = string.Empty;
					Info("Recovery_icon,0," + s_fields[2] + " " + dictionary.GetWord("M_Recovered", language, 2));
				}
			}
			// field 4 names where the horse is; that item's catalogue type tells a derby or a
			// quest from the Stable
			string s_type = GetItemProperty(s_fields[4], "type");
			// a counter of n brings the horse home on the nth tick: 3 becomes 2, then 1, then it
			// returns; 0 or 1 returns at once
			if ((s_type == "Derby" || s_type == "Quest") && ParseInt(s_fields[6]) <= 1)
			{
				s_fields[6] = "0";
				// DerbyBack and QuestBack read field 4 as the event's name, so it turns Stable
				// only after them; when QuestBack gives false the box is emptied, horseNumber
				// falls and the record is not written back
				if (s_type == "Derby") DerbyBack(s_fields);
				else if (!QuestBack(s_fields)) { horsesProperties[i] = string.Empty; horseNumber--; continue; }
				s_fields[4] = "Stable";
			}
			else if (s_type == "Derby" || s_type == "Quest") s_fields[6] = (ParseInt(s_fields[6]) - 1).ToString();
			horsesProperties[i] = string.Join(",", s_fields);
		}
	}

	// the prize of the place that story wrote (in gold and tempData), and a trophy for the first three
	void DerbyBack(string[] as_horse)
	{
		// the place is the part of tempData (field 24) before the first ';'
		int i_place = ParseInt(as_horse[24].Split(';')[0]);
		// the event's name without its last two characters: place 2 in Meadow01 gives
		// MeadowTrophy02
		string s_trophy = as_horse[4].Substring(0, as_horse[4].Length - 2) + "Trophy0" + i_place;
		// a trophy only for places 1 to 3, only when the catalogue has it as a Trophy, and never
		// twice
		if (i_place <= 3 && GetItemProperty(s_trophy, "type") == "Trophy" && !as_horse[7].Contains(s_trophy)) as_horse[7] += ";" + s_trophy;
		// places 1 to 3 with gold in field 5 report the gold; the others report the place's text
		Info("Derby" + i_place + "_icon," + (i_place <= 3 && ParseInt(as_horse[5]) > 0 ? "-1," + ParseInt(as_horse[5]) : "0," + as_horse[2] + " " + dictionary.GetWord("M_Place" + i_place, language, 2)));
		as_horse[5] = "0";
	}

	// a quest's gold and gift, a crystal found, an illness caught unless immune; false when the quest keeps the horse for good
	bool QuestBack(string[] as_horse)
	{
		string[] s_quest = GetItemProperties(as_horse[4]);
		// a quest whose tempData is HorseDelete keeps the horse, and nothing else of the quest
		// applies
		if (s_quest[24] == "HorseDelete")
		{
			Info("Quest_icon,0," + as_horse[2] + " " + dictionary.GetWord("M_HorseLeft", language, 2));
			return false;
		}
		Info("Quest_icon,-1," + ParseInt(s_quest[5]));
		// the count is raised before the test, so the fifth crystal opens the gate
		if (s_quest[7] == "Foundstone") b_gateOpen = ++i_crystals >= i_allCrystals;
		else if (s_quest[7] != string.Empty) AddInventoryHerb(s_quest[7]);
		if (s_quest[7] != string.Empty) Info("ShowCompletedQuestGift,0," + dictionary.GetWord("M_" + s_quest[7], language, 2));
		// quests without items are never stored, and none is stored twice
		if (!GetDefaultCompletedQuest(as_horse[4]) && !GetCompletedQuest(as_horse[4])) s_completedQuests.Add(as_horse[4]);
		// a horse whose tempData is Immune never catches the quest's illness
		if (s_quest[8] != string.Empty && as_horse[24] != "Immune")
		{
			as_horse[8] = s_quest[8];
			as_horse[9] = s_quest[9];
			Info("Illness_icon,0," + as_horse[2] + " " + dictionary.GetWord("M_GotIll", language, 2));
		}
		return true;
	}

	void Info(string as_info)
	{
		go_showInfo.SendMessage("AddInfo", as_info);
	}

	// the gifts of a quest, as showInfo hands them on
	void ShowCompletedQuestGift(string as_gifts)
	{
		GameObject.Find("Tutorial").SendMessage("InitAttention", dictionary.GetWord("M_Quest", language, 2) + ";" + as_gifts);
	}

	// relax and mood of the horses at home fall a little each second and rise by the regeneration of their items
	void Drift()
	{
		for (int i = 1; i < horsesProperties.Length; i++)
		{
			string[] s_fields = horsesProperties[i].Split(',');
			// only the horses in the Stable change; those away keep their relax and mood
			if (s_fields.Length < s_fieldNames.Length || s_fields[0] == "Empty" || s_fields[4] != "Stable") continue;
			int i_relax = 0, i_mood = 0;
			string[] s_items = s_fields[7].Split(';');
			// entry 0 of the items is the gene, not an item, so counting starts at 1
			for (int j = 1; j < s_items.Length; j++)
			{
				// an item missing from the catalogue gives a record of nulls, which ParseInt reads
				// as 0
				string[] s_item = GetItemProperties(s_items[j]);
				i_relax += ParseInt(s_item[12]);
				i_mood += ParseInt(s_item[23]);
			}
			// relax 5,000,000 with items summing 150,000: 5,000,000 + 1,500 - 1,000 = 5,000,500,
			// kept within 0 to 10,000,000
			s_fields[13] = Mathf.Clamp(ParseInt(s_fields[13]) + i_relax / i_regenerationShare - i_decay, 0, 10000000).ToString();
			s_fields[14] = Mathf.Clamp(ParseInt(s_fields[14]) + i_mood / i_regenerationShare - i_decay, 0, 10000000).ToString();
			horsesProperties[i] = string.Join(",", s_fields);
		}
	}

	// the farm shows each building at its level, put in place as building.Upgrade does it; no bonus outlives its level
	void OnLevelWasLoaded(int ai_level)
	{
		// bonuses belong to the level they were drawn in, so each new level may draw them again
		b_rainbowExist = b_cloverExist = false;
		if (!Application.loadedLevelName.Contains("Farm")) return;
		// one stone for each crystal, at most five, numbered 0 to 4
		for (int i = 0; i < Mathf.Min(i_crystals, i_allCrystals); i++)
			GameObject.Find("Farm").SendMessage("ShowStone", i);
		foreach (string s_type in new string[] { "Stable", "Gate", "Well", "Blacksmith", "Corral", "Granary" })
		{
			GameObject go_parent = GameObject.Find(s_type.ToLower());
			string s_name = s_type + BuildingLevel(s_type);
			// the model of the current level is named type plus level, as Stable2; when it is
			// there, nothing changes
			if (go_parent.transform.Find(s_name) != null) continue;
			// Destroy takes effect at the end of the frame, and the new model is made after this
			// loop, so it is not removed
			foreach (Transform child in go_parent.transform)
				if (child.name.StartsWith(s_type)) Destroy(child.gameObject);
			// needs a prefab of that name under Resources/Buildings, as Instantiate throws on null
			GameObject go_building = (GameObject)Instantiate(Resources.Load("Buildings/" + s_name));
			go_building.name = s_name;
			go_building.transform.parent = go_parent.transform;
			go_building.transform.localPosition = Vector3.zero;
			go_building.transform.localRotation = Quaternion.identity;
		}
	}

	public static float PlayAudioClip(string as_clip, Vector3 av_position, float af_volume)
	{
		AudioClip o_clip = (AudioClip)Resources.Load("Sound/FXGUI/" + as_clip, typeof(AudioClip));
		// a missing clip plays nothing and gives 0; otherwise the length lets the caller wait for
		// its end
		if (o_clip == null) return 0f;
		AudioSource.PlayClipAtPoint(o_clip, av_position, af_volume);
		return o_clip.length;
	}

	public static void ModifyMoney(int ai_value)
	{
		money += ai_value;
	}

	public string[] GetItemProperties(string as_name)
	{
		foreach (string s_item in itemProperties)
		{
			string[] s_fields = s_item.Split(',');
			// the first record whose name (field 2) matches wins; lines with fewer than three
			// fields are passed over
			if (s_fields.Length > 2 && s_fields[2] == as_name) return s_fields;
		}
		// an unknown name gives 27 nulls, so reading any named field of it gives null and never
		// throws
		return new string[s_fieldNames.Length];
	}

	public string GetItemProperty(string as_name, string as_field)
	{
		// a field name not in s_fieldNames gives index -1 and throws
		return GetItemProperties(as_name)[System.Array.IndexOf(s_fieldNames, as_field)];
	}

	// the horse's record with the bonuses of the items it owns; the stats stay within its level
	public string[] GetHorsePropertiesWithItems(string[] as_horse)
	{
		// a copy: horsesProperties is left as it was
		string[] s_result = (string[])as_horse.Clone();
		if (s_result.Length < s_fieldNames.Length) return s_result;
		int[] i_stats = { 15, 16, 17, 18, 19, 22 };
		string[] s_items = as_horse[7].Split(';');
		int i_level = ParseInt(as_horse[11]);
		foreach (int i in i_stats)
		{
			int i_value = ParseInt(as_horse[i]);
			for (int j = 1; j < s_items.Length; j++)
				i_value += ParseInt(GetItemProperties(s_items[j])[i]);
			// intelligence (field 22) stops at 100, the other stats at level x 100: at level 2,
			// strength 180 with +50 gives 200
			s_result[i] = Mathf.Min(i_value, i == 22 ? 100 : i_level * 100).ToString();
		}
		return s_result;
	}

	// how near the horse's stats are to the cap of its level (level x 100), in percent
	public int GetHorseTrainedPercent(int ai_box)
	{
		string[] s_fields = horsesProperties[ai_box].Split(',');
		int i_sum = 0;
		for (int i = 15; i <= 19; i++)
			i_sum += ParseInt(s_fields[i]);
		// the mean of the five stats over the level: level 2 with 600 in all gives 600 / 5 / 2 =
		// 60; field 11 must be 1 or more
		return Mathf.Min(100, i_sum / 5 / ParseInt(s_fields[11]));
	}

	static int ParseInt(string as_value)
	{
		float f_value;
		// a failed parse, null included, leaves 0; a fraction is cut toward zero, 2.7 giving 2,
		// and the dot is the decimal sign in any locale
		float.TryParse(as_value, NumberStyles.Float, CultureInfo.InvariantCulture, out f_value);
		return (int)f_value;
	}

	// a new farm: a colt in the first box, the buildings at level 1, the shops stocked; the game begins in the Stable
	public void NewGame()
	{
		horsesProperties = NewBoxes();
		horseNumber = 0;
		boxIdx = 1;
		i_boxNumber = 1;
		stableLevel = corralLevel = granaryLevel = blacksmithLevel = wellLevel = gateLevel = 1;
		money = i_startMoney;
		i_seconds = 0;
		s_season = "Spring";
		s_weather = "Sunny";
		b_final = false;
		s_itemInventory = new string[0];
		s_goodMixtures.Clear();
		s_completedQuests.Clear();
		i_crystals = 0;
		b_gateOpen = false;
		// the shops are stocked after the levels are back at 1 and the stock is emptied, so they
		// hold only level-1 items
		FillInventory("Stable");
		FillInventory("Granary");
		FillInventory("Blacksmith");
		// the colt's name is checked against the new, empty boxes
		horsesProperties[1] = NewColt(null);
		horseNumber = 1;
		b_newGame = true;
		GameObject.Find("LevelLoader").SendMessage("LoadLevelName", "Stable");
	}

	// the first colt of the catalogue, named and equipped as the shop does it for a bought colt
	string NewColt(string as_gene)
	{
		Item o_colt = new Item();
		// the first Colt record of the catalogue; without one the colt keeps the values of a new
		// Item
		foreach (string s_item in itemProperties)
			if (s_item.StartsWith("Colt,")) { o_colt.SetProperties(s_item); break; }
		if (as_gene != null)
		{
			o_colt.tempData = as_gene;
			o_colt.superHorseType = GetGeneData(as_gene, "Superhorse");
		}
		string s_name;
		do
		{
			// Random.Range with ints leaves out 30, so the keys run HorseName00 to HorseName29;
			// names are drawn until no box has the same one
			s_name = dictionary.GetWord("HorseName" + Random.Range(0, 30).ToString("00"), language, 2);
		} while (GetSameHorseName(s_name));
		o_colt.typeName = s_name;
		// the gene goes in front of the items, which is why every loop over items starts at 1
		o_colt.items = o_colt.tempData + ";Blotter00;Feeder00;Bucket00;Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00";
		// 70 to 90 times 100,000 gives 7,000,000 to 9,000,000, around the 8,000,000 needed to
		// breed
		o_colt.mood = Random.Range(70, 91) * 100000;
		o_colt.tempData = string.Empty;
		o_colt.icon = string.Empty;
		// one of five materials, Diff01 to Diff05
		o_colt.material = "Superhorse00Diff0" + Random.Range(1, 6);
		return o_colt.GetProperties();
	}

	// a part of the horse's look from its gene string "GENE-AD-...": the earlier letter of the part's pair is the dominant one
	public string GetGeneData(string as_gene, string as_part)
	{
		string s_pair = as_gene.Split('-')[System.Array.IndexOf(s_geneParts, as_part) + 1];
		// letters compare by code, the earlier being smaller: the pair DB gives B, 2 and
		// Superhorse02; E and later letters give 5
		return "Superhorse0" + Mathf.Min(Mathf.Min(s_pair[0], s_pair[1]) - 'A' + 1, 5);
	}

	// a grown horse at home that has not bred yet, below the last level, in a good mood
	public bool GetBreedingMood(int ai_box)
	{
		string[] s_fields = horsesProperties[ai_box].Split(',');
		// level 5 is the last; field 25 holds the NoBreed mark that HorseBreeding sets
		return s_fields[0] == "Horse" && s_fields[4] == "Stable" && s_fields[25] != "NoBreed" && ParseInt(s_fields[11]) < 5 && ParseInt(s_fields[14]) >= i_breedingMood;
	}

	// a colt of the two in the first free box, with a letter of each pair from each parent; the parents breed no more
	public void HorseBreeding(int ai_horse1, int ai_horse2)
	{
		string[] s_horse1 = horsesProperties[ai_horse1].Split(','), s_horse2 = horsesProperties[ai_horse2].Split(',');
		// entry 0 of each horse's items is its gene; both genes need the same parts, of two
		// letters each
		string[] s_gene = s_horse1[7].Split(';')[0].Split('-'), s_gene2 = s_horse2[7].Split(';')[0].Split('-');
		// part 0, the head, stays as the first parent's
		for (int i = 1; i < s_gene.Length; i++)
			s_gene[i] = s_gene[i][Random.Range(0, 2)].ToString() + s_gene2[i][Random.Range(0, 2)];
		// the colt goes to the first box that is empty or Empty; a free box among 1 to 12 must
		// exist
		int i_box = 1;
		while (horsesProperties[i_box] != string.Empty && !horsesProperties[i_box].StartsWith("Empty")) i_box++;
		horsesProperties[i_box] = NewColt(string.Join("-", s_gene));
		horseNumber++;
		s_horse1[25] = s_horse2[25] = "NoBreed";
		horsesProperties[ai_horse1] = string.Join(",", s_horse1);
		horsesProperties[ai_horse2] = string.Join(",", s_horse2);
	}

	// puts an item on the current horse in place of one of its kind; a horse takes no item it has
	public bool AddItem(Item ao_item)
	{
		string[] s_fields = horsesProperties[boxIdx].Split(',');
		System.Collections.Generic.List<string> s_items = new System.Collections.Generic.List<string>(s_fields[7].Split(';'));
		// an item the horse already has leaves the record as it is and gives false
		if (s_items.Contains(ao_item.typeName)) return false;
		// the kind is the name without its last two characters: Lamp01 is of kind Lamp
		string s_kind = ao_item.typeName.Substring(0, ao_item.typeName.Length - 2);
		// a same-length name of that kind from entry 1 on is replaced, so Lamp01 takes the place
		// of Lamp00 and the gene at entry 0 never matches
		int i_idx = s_items.FindIndex(1, s => s.Length == ao_item.typeName.Length && s.StartsWith(s_kind));
		if (i_idx > 0) s_items[i_idx] = ao_item.typeName; else s_items.Add(ao_item.typeName);
		s_fields[7] = string.Join(";", s_items.ToArray());
		horsesProperties[boxIdx] = string.Join(",", s_fields);
		return true;
	}

	// the first of the horse's items of that kind
	public string GetHorseItemName(string as_items, string as_kind)
	{
		foreach (string s_item in as_items.Split(';'))
			if (s_item.StartsWith(as_kind)) return s_item;
		return string.Empty;
	}

	// one piece less of an item in stock
	public void RemoveInventoryItem(string as_name)
	{
		System.Collections.Generic.List<string> s_stock = new System.Collections.Generic.List<string>(s_itemInventory);
		// only the first piece of that name goes; each stock line needs at least three fields
		int i_idx = s_stock.FindIndex(s => s.Split(',')[2] == as_name);
		if (i_idx < 0) return;
		s_stock.RemoveAt(i_idx);
		s_itemInventory = s_stock.ToArray();
	}

	public bool GetSameHorseName(string as_name)
	{
		foreach (string s_horse in horsesProperties)
		{
			string[] s_fields = s_horse.Split(',');
			if (s_fields.Length > 2 && s_fields[2] == as_name) return true;
		}
		return false;
	}

	// the catalogue's items that the building sells at its level and that are not in stock yet
	public void FillInventory(string as_building)
	{
		// an unknown building counts as level 1
		int i_level = BuildingLevel(as_building);
		System.Collections.Generic.List<string> s_stock = new System.Collections.Generic.List<string>(s_itemInventory);
		foreach (string s_item in itemProperties)
		{
			string[] s_fields = s_item.Split(',');
			// items whose place (field 4) is the building and whose level is at most the
			// building's
			if (s_fields[4] != as_building || ParseInt(s_fields[11]) > i_level) continue;
			// matched by name: what is in stock stays, and nothing is added twice
			if (!s_stock.Exists(s => s.Split(',')[2] == s_fields[2])) s_stock.Add(s_item);
		}
		s_itemInventory = s_stock.ToArray();
	}

	// a quest done in this game
	public bool GetCompletedQuest(string as_quest)
	{
		foreach (object o_quest in s_completedQuests)
			if ((string)o_quest == as_quest) return true;
		return false;
	}

	// a quest with no gift of its own to find: it is never marked as done
	public bool GetDefaultCompletedQuest(string as_quest)
	{
		// an unknown quest gives null items, so it counts as one with a gift
		return GetItemProperty(as_quest, "items") == string.Empty;
	}

	// the horse's record with a training's gains in its stats (up to its level's cap) and its cost in relax
	public UnityScript.Lang.Array ApplyHorseProperties(int ai_box, string[] as_training)
	{
		// the result is not stored: horsesProperties keeps the old record until the caller writes
		// it
		string[] s_fields = horsesProperties[ai_box].Split(',');
		// level 3 caps each stat at 300: 280 plus a gain of 40 stays at 300
		int i_cap = ParseInt(s_fields[11]) * 100;
		for (int i = 15; i <= 19; i++)
			s_fields[i] = Mathf.Min(ParseInt(s_fields[i]) + ParseInt(as_training[i]), i_cap).ToString();
		s_fields[13] = Mathf.Clamp(ParseInt(s_fields[13]) + ParseInt(as_training[13]), 0, 10000000).ToString();
		return new UnityScript.Lang.Array((System.Collections.IEnumerable)s_fields);
	}

	// the items without those whose catalogue type is the marker
	public string RemoveTempItems(string as_items, string as_marker)
	{
		System.Collections.Generic.List<string> s_kept = new System.Collections.Generic.List<string>();
		foreach (string s_item in as_items.Split(';'))
			if (GetItemProperty(s_item, "type") != as_marker) s_kept.Add(s_item);
		return string.Join(";", s_kept.ToArray());
	}

	// a recipe of the book, known from now on
	public void AddMixtureNote(string as_recipe)
	{
		s_goodMixtures.Add(as_recipe);
	}

	// one more piece of a herb or a metal in the stock of its building
	public void AddInventoryHerb(string as_name)
	{
		string[] s_item = GetItemProperties(as_name);
		// a name not in the catalogue adds nothing; each call adds one more line, and the pieces
		// are counted by lines
		if (s_item[2] != as_name) return;
		System.Array.Resize(ref s_itemInventory, s_itemInventory.Length + 1);
		s_itemInventory[s_itemInventory.Length - 1] = string.Join(",", s_item);
	}

	int BuildingLevel(string as_building)
	{
		switch (as_building)
		{
			case "Stable": return stableLevel;
			case "Corral": return corralLevel;
			case "Granary": return granaryLevel;
			case "Blacksmith": return blacksmithLevel;
			case "Well": return wellLevel;
			case "Gate": return gateLevel;
		}
		return 1;
	}

	// the preferences are read on the main thread, before the first screen uses them, as Unity allows no PlayerPrefs in an initializer
	public static void LoadOptions()
	{
		language = PlayerPrefs.GetString("language", language);
		f_soundVolume = PlayerPrefs.GetFloat("f_soundVolume", f_soundVolume);
		f_musicVolume = PlayerPrefs.GetFloat("f_musicVolume", f_musicVolume);
		// a key never set keeps the value the option has
		b_tutorial = PlayerPrefs.GetInt("b_tutorial", b_tutorial ? 1 : 0) == 1;
		b_autoSave = PlayerPrefs.GetInt("b_autoSave", b_autoSave ? 1 : 0) == 1;
		b_facebookEnabled = PlayerPrefs.GetInt("b_facebookEnabled", b_facebookEnabled ? 1 : 0) == 1;
		f_brightness = PlayerPrefs.GetFloat("f_brightness", f_brightness);
	}

	public void SaveOptions()
	{
		PlayerPrefs.SetString("language", language);
		PlayerPrefs.SetFloat("f_soundVolume", f_soundVolume);
		PlayerPrefs.SetFloat("f_musicVolume", f_musicVolume);
		PlayerPrefs.SetFloat("f_brightness", f_brightness);
		PlayerPrefs.SetInt("b_tutorial", b_tutorial ? 1 : 0);
		PlayerPrefs.SetInt("b_autoSave", b_autoSave ? 1 : 0);
		PlayerPrefs.SetInt("b_facebookEnabled", b_facebookEnabled ? 1 : 0);
		// writes the preferences now rather than at quit
		PlayerPrefs.Save();
	}

	public void DoAutoSave()
	{
		SaveGame(i_autoSaveSlot);
	}

	// where each build keeps its save files, as the main menu looks for them
	string SavePath(int ai_slot)
	{
		string s_file = "/save" + ai_slot + ".dat";
		if (e_publisher == Publisher.Apple) return System.Environment.GetEnvironmentVariable("HOME") + "/Library/Secret of the Magic Crystals" + s_file;
		if (e_publisher == Publisher.iOS || b_isAndroid) return Application.persistentDataPath + s_file;
		if (e_publisher == Publisher.Steam) return Application.persistentDataPath + "/SteamCloud" + s_file;
		return Application.dataPath + s_file;
	}

	void WriteSave(int ai_slot, string as_data)
	{
		// these builds keep each save in PlayerPrefs under the file's name
		if (e_publisher == Publisher.Google)
		{
			PlayerPrefs.SetString("save" + ai_slot + ".dat", as_data);
			PlayerPrefs.Save();
			return;
		}
		// creating a folder that is already there does nothing
		Directory.CreateDirectory(Path.GetDirectoryName(SavePath(ai_slot)));
		File.WriteAllText(SavePath(ai_slot), as_data, new UTF8Encoding(false));
	}

	string ReadSave(int ai_slot)
	{
		if (e_publisher == Publisher.Google) return PlayerPrefs.GetString("save" + ai_slot + ".dat", null);
		return File.Exists(SavePath(ai_slot)) ? File.ReadAllText(SavePath(ai_slot), Encoding.UTF8) : null;
	}

	// the play time and the character of a slot, for the load and save menus
	void ReadSummary(int ai_slot)
	{
		string s_data = ReadSave(ai_slot);
		if (s_data == null) return;
		foreach (string s_line in s_data.Split('\n'))
		{
			// 10 and 12 are the lengths of i_seconds= and s_character=
			if (s_line.StartsWith("i_seconds=")) h_saveData["i_seconds" + ai_slot] = s_line.Substring(10);
			if (s_line.StartsWith("s_character=")) h_saveData["s_character" + ai_slot] = s_line.Substring(12);
		}
	}

	public void SaveGame(int ai_slot)
	{
		StringBuilder sb = new StringBuilder();
		// one key=value a line, ending in \n; LoadGame splits at the first '=', so a value may
		// hold '=' but no line end
		sb.Append("i_seconds=").Append(i_seconds).Append('\n');
		sb.Append("s_character=").Append(s_character).Append('\n');
		sb.Append("currentBuilding=").Append(currentBuilding).Append('\n');
		sb.Append("money=").Append(money).Append('\n');
		sb.Append("s_season=").Append(s_season).Append('\n');
		sb.Append("s_weather=").Append(s_weather).Append('\n');
		// a bool is written as True or False, and LoadGame takes only True as true
		sb.Append("b_final=").Append(b_final).Append('\n');
		sb.Append("crystals=").Append(i_crystals).Append('\n');
		foreach (object o_quest in s_completedQuests)
			sb.Append("quest=").Append(o_quest).Append('\n');
		sb.Append("levels=").Append(string.Join(",", new int[] { stableLevel, corralLevel, granaryLevel, blacksmithLevel, wellLevel, gateLevel })).Append('\n');
		// LoadGame reads these three in this order
		sb.Append("boxes=").Append(horseNumber).Append(',').Append(i_boxNumber).Append(',').Append(boxIdx).Append('\n');
		// an empty box is still written, as horse3=, so loading it gives an empty box
		for (int i = 1; i < horsesProperties.Length; i++)
			sb.Append("horse").Append(i).Append('=').Append(horsesProperties[i]).Append('\n');
		foreach (string s_item in s_itemInventory)
			sb.Append("inventory=").Append(s_item).Append('\n');
		foreach (object o_recipe in s_goodMixtures)
			sb.Append("recipe=").Append(o_recipe).Append('\n');
		WriteSave(ai_slot, sb.ToString());
		h_saveData["i_seconds" + ai_slot] = i_seconds.ToString();
		h_saveData["s_character" + ai_slot] = s_character;
		SetCurrentSlot(ai_slot);
	}

	// the slot of the last game saved or loaded, which Continue loads
	void SetCurrentSlot(int ai_slot)
	{
		i_currentSaveIdx = ai_slot;
		PlayerPrefs.SetInt("i_currentSaveIdx", ai_slot);
		PlayerPrefs.Save();
	}

	public void LoadGame(int ai_slot)
	{
		string s_data = ReadSave(ai_slot);
		// a slot with no save leaves the game as it is
		if (s_data == null) return;
		string s_level = "Stable";
		System.Collections.Generic.List<string> s_stock = new System.Collections.Generic.List<string>();
		// lists and crystals are reset first, as their lines only add; a value with no line in the
		// save keeps its current state
		horsesProperties = NewBoxes();
		s_goodMixtures.Clear();
		s_completedQuests.Clear();
		i_crystals = 0;
		b_gateOpen = false;
		foreach (string s_line in s_data.Split('\n'))
		{
			int i_eq = s_line.IndexOf('=');
			// lines with no '=', like the empty one after the last \n, are passed over
			if (i_eq < 0) continue;
			string s_key = s_line.Substring(0, i_eq), s_value = s_line.Substring(i_eq + 1);
			string[] s_values = s_value.Split(',');
			switch (s_key)
			{
				case "i_seconds": i_seconds = ParseInt(s_value); break;
				case "s_character": s_character = s_value; break;
				// an empty building loads the Stable
				case "currentBuilding": if (s_value != string.Empty) s_level = s_value; break;
				case "money": money = ParseInt(s_value); break;
				case "s_season": s_season = s_value; break;
				case "s_weather": s_weather = s_value; break;
				case "b_final": b_final = s_value == "True"; break;
				case "levels":
					stableLevel = ParseInt(s_values[0]); corralLevel = ParseInt(s_values[1]); granaryLevel = ParseInt(s_values[2]);
					blacksmithLevel = ParseInt(s_values[3]); wellLevel = ParseInt(s_values[4]); gateLevel = ParseInt(s_values[5]);
					break;
				case "boxes": horseNumber = ParseInt(s_values[0]); i_boxNumber = ParseInt(s_values[1]); boxIdx = ParseInt(s_values[2]); break;
				case "inventory": s_stock.Add(s_value); break;
				case "recipe": s_goodMixtures.Add(s_value); break;
				case "crystals": i_crystals = ParseInt(s_value); b_gateOpen = i_crystals >= i_allCrystals; break;
				case "quest": s_completedQuests.Add(s_value); break;
				default:
					// horse7 fills box 7; a number above 12 throws
					if (s_key.StartsWith("horse")) horsesProperties[ParseInt(s_key.Substring(5))] = s_value;
					break;
			}
		}
		s_itemInventory = s_stock.ToArray();
		b_newGame = false;
		SetCurrentSlot(ai_slot);
		GameObject.Find("LevelLoader").SendMessage("LoadLevelName", s_level);
	}
}
