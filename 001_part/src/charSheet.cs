/*
 * Holds a horse's 27 fields and converts them to and from one comma-separated line.
 * SetProperties(string) splits on commas and passes the array to the indexed overload, which reads
 * positions 0 to 26 in the order GetProperties writes them, so the two round-trip. A text field
 * containing a comma would shift every later field.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class charSheet : MonoBehaviour {
	public string type;
	public string superHorseType;
	public string typeName;
	public string prefab;
	public string place;
	public int gold;
	public int counter;
	public string items;
	public string illness;
	public int illnessCounter;
	public int illnessCounterModifier;
	public int level;
	public int relaxRegeneration;
	public int relax;
	public int mood;
	public int strength;
	public int speed;
	public int stamina;
	public int dexterity;
	public int reflex;
	public int constitution;
	public int temperamentum;
	public int intelligence;
	public int moodRegeneration;
	public string tempData;
	public string icon;
	public string material;
	
	/// <summary>
	/// Needs at least 27 entries, or indexing throws IndexOutOfRangeException; int.Parse throws
	/// FormatException on any numeric entry that is not a whole number, including an empty one.
	/// </summary>
	public virtual void SetProperties(string[] as_properties) {
		type = as_properties[0];
		superHorseType = as_properties[1];
		typeName = as_properties[2];
		prefab = as_properties[3];
		place = as_properties[4];
		gold = int.Parse(as_properties[5]);
		counter = int.Parse(as_properties[6]);
		// Items stay one string here; any inner separator other than a comma is kept as is.
		items = as_properties[7];
		illness = as_properties[8];
		illnessCounter = int.Parse(as_properties[9]);
		illnessCounterModifier = int.Parse(as_properties[10]);
		level = int.Parse(as_properties[11]);
		relaxRegeneration = int.Parse(as_properties[12]);
		relax = int.Parse(as_properties[13]);
		mood = int.Parse(as_properties[14]);
		strength = int.Parse(as_properties[15]);
		speed = int.Parse(as_properties[16]);
		stamina = int.Parse(as_properties[17]);
		dexterity = int.Parse(as_properties[18]);
		reflex = int.Parse(as_properties[19]);
		constitution = int.Parse(as_properties[20]);
		temperamentum = int.Parse(as_properties[21]);
		intelligence = int.Parse(as_properties[22]);
		moodRegeneration = int.Parse(as_properties[23]);
		tempData = as_properties[24];
		icon = as_properties[25];
		// Last field, index 26.
		material = as_properties[26];
	}
	
	public virtual void SetProperties(string a_prop) {
		// Split keeps empty entries, so ",," gives an empty string at that index and later
		// positions stay aligned.
		SetProperties(a_prop.Split(new char[] {','}));
	}
	
	public virtual string GetProperties() {
		string s_properties = null;
		// Starts with type and no leading comma; each later field adds "," first, giving 26 commas
		// for 27 fields.
		s_properties = type;
		s_properties += "," + superHorseType;
		s_properties += "," + typeName;
		s_properties += "," + prefab;
		s_properties += "," + place;
		s_properties += "," + (gold);
		s_properties += "," + (counter);
		s_properties += "," + items;
		s_properties += "," + illness;
		s_properties += "," + (illnessCounter);
		s_properties += "," + (illnessCounterModifier);
		s_properties += "," + (level);
		s_properties += "," + (relaxRegeneration);
		s_properties += "," + (relax);
		s_properties += "," + (mood);
		s_properties += "," + (strength);
		s_properties += "," + (speed);
		s_properties += "," + (stamina);
		s_properties += "," + (dexterity);
		s_properties += "," + (reflex);
		s_properties += "," + (constitution);
		s_properties += "," + (temperamentum);
		s_properties += "," + (intelligence);
		s_properties += "," + (moodRegeneration);
		s_properties += "," + tempData;
		s_properties += "," + icon;
		s_properties += "," + material;
		return s_properties;
	}
}
