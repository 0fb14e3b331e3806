/*
 * Each show call stores its own hide time from Tool.time, so the start tip and the warning expire
 * independently, and a repeated call extends its tip's time.
 */
using UnityEngine;

/// <summary>
/// 飞行射击界面(GamePanel.flyShootPanel上): 飞行开始提示与Boss来袭警告, 各显示一段时间后隐藏.
/// </summary>
public class FlyRunPanel : MonoBehaviour
{
    [CNName("飞行开始提示")]
    public GameObject flyStartTip;
    [CNName("Boss来袭警告")]
    public GameObject bossComeWarn;
    [CNName("Boss来袭音效")]
    public AudioClip bossComeAudio;
    [CNName("提示显示时间")]
    public float showTime = 2f;

    private float flyStartHideTm;
    private float bossWarnHideTm;

    public void SetShowFlyStart()
    {
        flyStartHideTm = ShowTip(flyStartTip);
    }

    public void SetShowBossComeWarn()
    {
        bossWarnHideTm = ShowTip(bossComeWarn);
        SoundEffectMgr.self.SetPlayEffectAC(bossComeAudio);
    }

    float ShowTip(GameObject tip)
    {
        if (tip) tip.SetActive(true);
        // The hide time is returned even when tip is unset, so the callers need no check of their
        // own.
        return Tool.time + showTime;
    }

    void Update()
    {
        // The activeSelf checks skip tips that are already hidden.
        if (flyStartTip && flyStartTip.activeSelf && Tool.time >= flyStartHideTm) flyStartTip.SetActive(false);
        if (bossComeWarn && bossComeWarn.activeSelf && Tool.time >= bossWarnHideTm) bossComeWarn.SetActive(false);
    }
}
