/*
 * Empty component with no fields or methods, usable only as a tag.
 */
using UnityEngine;

[System.Serializable]
public class idle : MonoBehaviour
{
}
