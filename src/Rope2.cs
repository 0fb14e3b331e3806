// Rope2: the rope that owns JointBreaker pieces; JointBreaker only stores it.
using UnityEngine;

public class Rope2 : MonoBehaviour
{
}
