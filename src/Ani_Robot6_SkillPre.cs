/*
 * Plays Player.self.skillPreData as a timed sequence during the SkillPre animator state, and ends
 * the player's skill when the state finishes. On each update at most one entry fires, once its
 * aniTM is below the state's normalizedTime. A firing entry spawns a pooled effect or shows a
 * placed one, plays a clip and may tween the body. Past 0.85 it tells FollowC that the player is
 * leaving the skill, and at 1 it clears Player.StateEnum.Skill.
 */
using UnityEngine;
using DG.Tweening;

public class Ani_Robot6_SkillPre : StateMachineBehaviour {

    /// <summary>
    /// Next entry in skillPreData to fire; reset on each entry into the state so the sequence
    /// replays from the start.
    /// </summary>
    int skillIndex = 0;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        skillIndex = 0;
    }

    // // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("SkillPre"))
        {
            return;
        }
        if (skillIndex < Player.self.skillPreData.Length)
        {
            Player.SkillData skilldata = Player.self.skillPreData[skillIndex];
            // The comparison is strict, so an entry with aniTM 0 fires on the first update after
            // normalizedTime rises above 0.
            if (skilldata.aniTM < stateInfo.normalizedTime)//到了技能设定时间
            {
                if (skilldata.aniObjEffect.effectObj)//如果有显示物体
                {
                    //显示物体
                    if (skilldata.aniObjEffect.beCreatObj && skilldata.aniObjEffect.effectObj)//如果动态生成
                    {
                        // Spawn point is the anchor transform's world position plus the disPos
                        // offset.
                        Vector3 curpos = skilldata.aniObjEffect.effectPos.position + skilldata.aniObjEffect.disPos;
                        Data.self.objectPool.SetSpawn(skilldata.aniObjEffect.effectObj, curpos, Quaternion.identity);
                    }
                    else
                    {
                        skilldata.aniObjEffect.effectObj.SetActive(true);
                    }
                }
                if (skilldata.aniObjEffect.effectAudioClip)//如果有音效
                {
                    SoundEffectMgr.self.SetPlayEffectAC(skilldata.aniObjEffect.effectAudioClip);
                }
                // A moveTM of zero means no movement; otherwise DOLocalMove tweens the body's
                // local position to distanceMoveV3 over moveTM seconds.
                if (skilldata.moveEvent.moveTM != 0)//如果有移动
                {
                    Player.self.MyTFBody.DOLocalMove(skilldata.moveEvent.distanceMoveV3, skilldata.moveEvent.moveTM, false);
                }

                skillIndex++;
            }
        }

        // This check and the one below run on every update past their thresholds, so both calls
        // repeat each frame until the state is left.
        if (stateInfo.normalizedTime > 0.85)//最后一段的开始时间
        {
            if (FollowC.self)
            {
                FollowC.self.SetPlayerInSkill(false);
            }
        }
        if (stateInfo.normalizedTime >= 1)
        {
            Player.self.SetState(Player.StateEnum.Skill, false);
        }
    }
}
