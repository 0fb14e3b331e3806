using UnityEngine;

/// <summary>
/// The rope that owns JointBreaker pieces; JointBreaker only stores it.
/// </summary>
public class Rope2 : MonoBehaviour
{
}
