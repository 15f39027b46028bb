/*
 * Holds one catalogue, inventory or horse record as 27 positional fields, plus state used only at
 * runtime. SetProperties fills the fields by position from an array or a comma-separated string,
 * and missing positions become empty text or zero. GetProperties writes them back in the same
 * order, so the two round-trip as long as no field holds a comma. The constructor calls Clear, so
 * no string field starts out null.
 */
using UnityEngine;
using System.Globalization;

// one record of the item catalogue, the inventory or a horse: the 27 fields of charSheet, and the shop's state of it
[System.Serializable]
public class Item
{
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

	public string s_collider;
	public Texture t_texture;
	public Texture t_textureGlow;
	public bool b_active;
	public bool b_enabled;
	public int i_piece;

	public Item()
	{
		Clear();
	}

	public void Clear()
	{
		// An empty array makes every field read as missing, so strings become empty and numbers
		// zero.
		SetProperties(new string[0]);
		s_collider = string.Empty;
		t_texture = null;
		t_textureGlow = null;
		b_active = false;
		b_enabled = true;
		i_piece = 1;
	}

	/// <summary>
	/// Positions past the end of the array read as empty text, so a short record leaves its
	/// trailing fields blank instead of throwing.
	/// </summary>
	static string Field(string[] as_properties, int ai_idx)
	{
		return ai_idx < as_properties.Length ? as_properties[ai_idx] : string.Empty;
	}

	/// <summary>
	/// Parses as an invariant-culture float and truncates toward zero: "12.7" gives 12 and "-3.9"
	/// gives -3. Empty or unparsable text gives 0, because TryParse leaves the value at zero when
	/// it fails.
	/// </summary>
	static int Number(string[] as_properties, int ai_idx)
	{
		float f_value;
		float.TryParse(Field(as_properties, ai_idx), NumberStyles.Float, CultureInfo.InvariantCulture, out f_value);
		return (int)f_value;
	}

	public void SetProperties(string[] as_properties)
	{
		type = Field(as_properties, 0);
		superHorseType = Field(as_properties, 1);
		typeName = Field(as_properties, 2);
		prefab = Field(as_properties, 3);
		place = Field(as_properties, 4);
		gold = Number(as_properties, 5);
		counter = Number(as_properties, 6);
		items = Field(as_properties, 7);
		illness = Field(as_properties, 8);
		illnessCounter = Number(as_properties, 9);
		illnessCounterModifier = Number(as_properties, 10);
		level = Number(as_properties, 11);
		relaxRegeneration = Number(as_properties, 12);
		relax = Number(as_properties, 13);
		mood = Number(as_properties, 14);
		strength = Number(as_properties, 15);
		speed = Number(as_properties, 16);
		stamina = Number(as_properties, 17);
		dexterity = Number(as_properties, 18);
		reflex = Number(as_properties, 19);
		constitution = Number(as_properties, 20);
		temperamentum = Number(as_properties, 21);
		intelligence = Number(as_properties, 22);
		moodRegeneration = Number(as_properties, 23);
		tempData = Field(as_properties, 24);
		icon = Field(as_properties, 25);
		material = Field(as_properties, 26);
		// The collider name is the first ';' segment of items: "box;a;b" gives "box", and an empty
		// items gives an empty name.
		s_collider = items.Split(';')[0];
	}

	public void SetProperties(string as_properties)
	{
		SetProperties(as_properties.Split(','));
	}

	/// <summary>
	/// Numbers are written back as integers, so a field that was read as "12.7" comes back as "12".
	/// </summary>
	public string GetProperties()
	{
		return string.Join(",", new string[] { type, superHorseType, typeName, prefab, place, gold.ToString(), counter.ToString(), items, illness,
			illnessCounter.ToString(), illnessCounterModifier.ToString(), level.ToString(), relaxRegeneration.ToString(), relax.ToString(), mood.ToString(),
			strength.ToString(), speed.ToString(), stamina.ToString(), dexterity.ToString(), reflex.ToString(), constitution.ToString(),
			temperamentum.ToString(), intelligence.ToString(), moodRegeneration.ToString(), tempData, icon, material });
	}
}
