// Stand-in for the NGUI 3.x widgets that the race's menu uses: they hold their values and call their
// handlers; nothing is drawn. UICamera gives the widget under the mouse NGUI's OnPress, OnSelect and OnClick,
// and lists the active widgets for the host's screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A handler of a widget: a method of a script, called by name.</summary>
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			if (d.target) Engine.Call(d.target, d.methodName, null, false);
	}
}

public class UIPanel : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	void OnClick()
	{
		value = !value;
		EventDelegate.Execute(onChange);
	}
}

/// <summary>A text input: selected by a click, with all its text selected, so that what is typed replaces it.</summary>
public class UIInput : MonoBehaviour
{
	public static UIInput selection;
	public string value = string.Empty;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool allSelected;

	void OnSelect(bool selected)
	{
		if (selected) { selection = this; allSelected = true; }
		else if (selection == this) selection = null;
	}

	void Update()
	{
		if (selection != this || Input.inputString.Length == 0) return;
		value = allSelected ? Input.inputString : value + Input.inputString;
		allSelected = false;
		EventDelegate.Execute(onChange);
	}
}

/// <summary>NGUI's event camera: a press on the object under the mouse selects it, and letting go over it clicks it.</summary>
public class UICamera : MonoBehaviour
{
	GameObject pressed, selected;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = Engine.Hovered;
			if (pressed == null) return;
			pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			if (selected != pressed)
			{
				if (selected) selected.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
				selected = pressed;
				selected.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (Input.GetMouseButtonUp(0) && pressed)
		{
			GameObject released = pressed;
			pressed = null;
			released.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (Engine.Hovered == released) released.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>What a player sees of the active widgets, one a line, in the scene's order.</summary>
	public static IEnumerable<string> Widgets()
	{
		foreach (Component c in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()))
		{
			if (c is Behaviour b && !b.enabled) continue;
			if (c is UILabel label && label.text.Length > 0) yield return "[label] " + label.text;
			else if (c is UIInput input) yield return "[input " + c.name + "] " + input.value;
			else if (c is UIToggle toggle) yield return "[toggle " + c.name + "] " + (toggle.value ? "on" : "off");
			else if (c is UIButton) yield return "[button " + c.name + "]";
			else if (c is UISprite sprite) yield return "[sprite " + c.name + "] width " + sprite.width + (sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
		}
	}
}
