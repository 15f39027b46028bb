/*
 * Declares no members; adding it to an object adds no behaviour.
 */
using UnityEngine;

public class GameCircleHandler : MonoBehaviour
{
	
}
