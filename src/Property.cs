using UnityEngine;

/// <summary>
/// Empty behaviour, but attaching it still marks an object.
/// </summary>
public class Property : MonoBehaviour
{


	// Use this for initialization
	void Start ()
	{
	
	}
}
