/*
 * Empty component with no behaviour, usable only as a marker.
 */
using UnityEngine;

[System.Serializable]
public class icon : MonoBehaviour
{
}
