using System.Security.Permissions;
using UnityEngine;

/// <summary>
/// Holds four assigned transforms and has no behaviour of its own.
/// </summary>
public class CombShow : MonoBehaviour
{
    public Transform comb0;
    public Transform comb1;
    public Transform comb2;
    public Transform comb3;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
