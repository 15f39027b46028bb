// Stand-ins for the image effects of Unity's Standard Assets (camera scripts that filter the picture):
// they can be switched on and off; nothing is rendered.
using UnityEngine;

public class SepiaToneEffect : MonoBehaviour { }

public class Blur : MonoBehaviour { }
