// Stand-ins for the image effects of Unity's Standard Assets (camera scripts that filter the picture):
// they can be switched on and off, and hold their settings; nothing is rendered.
using System.Collections;
using UnityEngine;

public class SepiaToneEffect : MonoBehaviour { }

public class Blur : MonoBehaviour { }

public class BlurEffect : MonoBehaviour { }

public class ScreenOverlay : MonoBehaviour { }

public class Bloom : MonoBehaviour
{
	public float bloomThreshold;
	public float bloomIntensity;

	// the settings that the game's sun sends for each season
	void SetParams(Hashtable ah_params)
	{
		bloomThreshold = (float)ah_params["treshold"];
		bloomIntensity = (float)ah_params["intensity"];
	}
}
