/*
 * Shows or hides the forward indicator through showGoRight, which GamePanel.showGoRightAni calls.
 */
using UnityEngine;

public class GoRight : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void showGoRight(bool beshow)
    {
        gameObject.SetActive(beshow?true:false);
    }
}
