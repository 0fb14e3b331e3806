/*
 * Makes the attached image blink by fading its alpha to zero and back in an endless yoyo tween
 * while enabled; disabling restores the color.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FlashHp : MonoBehaviour
{
    private Image FlashIma;
    private void Awake()
    {
        FlashIma = GetComponent<Image>();
    }
    private void OnEnable()
    {
        FlashIma.DOColor(new Color(255, 255, 255, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }
    private void OnDisable()
    {
        FlashIma.color = new Color(255,255,255,255);
    }
    private void Update()
    {
        
    }
}
