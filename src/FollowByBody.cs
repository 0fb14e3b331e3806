/*
 * Copies BodyTF's local position onto this object every frame, writing only when the two differ.
 */
using UnityEngine;

public class FollowByBody : MonoBehaviour {

    Transform MyTF;
    public Transform BodyTF;

    void Awake()
    {
        MyTF = this.transform;
    }
	void Update () 
    {
        if (MyTF.localPosition != BodyTF.localPosition)
        {
            MyTF.localPosition = BodyTF.localPosition;
        }
	}
}
