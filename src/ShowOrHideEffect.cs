/*
 * Enabling shows showTF and hides HideTF, and disabling hides both. HideTF may be left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class ShowOrHideEffect : MonoBehaviour {
    public Transform showTF;
    public Transform HideTF;
    void OnEnable() {
        showTF.gameObject.SetActive(true);
        if (HideTF)
        {
            HideTF.gameObject.SetActive(false);
        }
    }
    void OnDisable()
    {
        showTF.gameObject.SetActive(false);
        if (HideTF)
        {
            HideTF.gameObject.SetActive(false);
        }
    }
}
