/*
 * Page indicator: every point is reset to child 0 shown and child 1 hidden, then the chosen point
 * swaps. An index past the end leaves every point in the reset state; each point needs two
 * children.
 */
using UnityEngine;

public class SelectPoint : MonoBehaviour {
	public Transform[] pointsTF;
	public void setPointIndex(int index){
		hidePoints ();
		if (index < pointsTF.Length) {
			pointsTF[index].GetChild(0).gameObject.SetActive(false);
			pointsTF[index].GetChild(1).gameObject.SetActive(true);
		}
	}
	void hidePoints(){
		for (int i = 0; i < pointsTF.Length; i++) {
			pointsTF[i].GetChild(0).gameObject.SetActive(true);
			pointsTF[i].GetChild(1).gameObject.SetActive(false);
		}
	}
}
