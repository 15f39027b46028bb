using UnityEngine;

public class PowerUpCollector : MonoBehaviour
{
}
