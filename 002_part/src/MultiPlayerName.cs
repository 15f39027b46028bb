using UnityEngine;

// the name over an opponent's head
public class MultiPlayerName : MonoBehaviour
{
	public void SetName(string as_name)
	{
		GetComponent<TextMesh>().text = as_name;
	}

	public void SetColor(Color ac_color)
	{
		GetComponent<TextMesh>().color = ac_color;
	}
}
