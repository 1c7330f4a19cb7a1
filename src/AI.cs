using UnityEngine;

/// <summary>
/// Base of the traffic cars.
/// </summary>
public class AI : MonoBehaviour
{
}
