/*
 * While active, puts the player into a skill state with control removed, and turns itself off
 * after SkillContinueTm seconds. OnDisable gives control back.
 */
using UnityEngine;
using System.Collections;

public class TankSkill : MonoBehaviour
{
    public float SkillContinueTm;
    public float CameraHideTm;
    void OnEnable()
    {
		WDebug.WLog(new object[]{ "玩家失控_TankSkill"});
        Player.self.IsDisControl = true;
        Player.self.isInSkill = true;

        Tool.SetCoroutine(this, () =>
        {
            this.gameObject.SetActive(false);
        }, SkillContinueTm, false);

        StartCoroutine(SetShowCamera());
    }

    IEnumerator SetShowCamera()
    {
        Data.self.isNonShowHpTF = true;
        // The flag stays set for CameraHideTm seconds of scaled time.
        yield return new WaitForSeconds(CameraHideTm);
        Data.self.isNonShowHpTF = false;
    }

    void OnDisable()
    {
        Player.self.IsDisControl = false;
        Player.self.isInSkill = false;
    }

}
