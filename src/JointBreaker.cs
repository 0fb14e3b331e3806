/*
 * Keeps a Rope2 reference given through SetParentControl and logs the force when Unity breaks a
 * joint here.
 */
using UnityEngine;

public class JointBreaker : MonoBehaviour
{
    Rope2 script;

    public void SetParentControl(Rope2 script)
    {
        this.script = script;
    }

    //called when a joint is broken
    void OnJointBreak(float breakForce)
    {
        Debug.Log("A joint has just been broken!, force: " + breakForce);
    }
}
