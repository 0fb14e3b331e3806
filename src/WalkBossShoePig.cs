/*
 * Runs the boss's Walk state. On entry it works out how long to walk, makes the boss invincible
 * and turns on the telescope and boss camera. Each update moves the boss until that time. It then
 * turns those off, re-enables the buttons and follower, starts the pigs' car taunt and enters
 * Provocation.
 */
using UnityEngine;

public class WalkBossShoePig : StateMachineBehaviour
{
    private BossShoePig target;

    private float endWalkTm;
    public float bossEndPosOfView = 0.5f;//表明boss走的时候走到玩家视野的一般停下来

    public float cameraMoveDelay;
    public float cameraDeep;
    public float camereHeight;
    public float cameraWide;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossShoePig>();
        }

        // The walk distance is the z gap to the player less bossEndPosOfView of the camera's z
        // range. For example, boss z 50, player z 0 and half of a 40 range give 50 - 0 - 20 = 30;
        // at MoveSpeed 10 that is 3 seconds.
        float EndWalkZ = Mathf.Abs(target.myTF.position.z - Player.self.myTF.position.z - bossEndPosOfView * CameraMgr.self.TheCameraZArea);
        endWalkTm = EndWalkZ / target.MoveSpeed;
        endWalkTm += Tool.time;
        target.BeInvincible = true;
        target.telescopeObj.gameObject.SetActive(true);
        target.BossCamera.gameObject.SetActive(true);
        Data.self.BeBossComeCamera = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Updates act only in Walk, so once Provocation is set the remaining frames of this state
        // do nothing.
        if (target.curStateType != Enemy.StateEnum.Walk)
        {
            return;
        }
        if (Tool.time >= endWalkTm)
        {
            target.telescopeObj.gameObject.SetActive(false);
            target.BossCamera.gameObject.SetActive(false);
            Data.self.BeBossComeCamera = false;
            if (FollowC.self)
            {
                FollowC.self.IsStandBy = false;
            }

            if (!Data.self.isDirectStart)
            {
                GamePanel.self.SetShowBossStart(false);
            }

            Data.self.beBtnDisable = false;

            Tool.SetCoroutine(target, () =>
            {
            }, cameraMoveDelay);

            Tool.SetCoroutine(target, () =>
            {
            }, cameraMoveDelay + 0.6f);

            target.threePigMgr.SetCarProvocation();
            target.SetState(Enemy.StateEnum.Provocation);
        }
        else
        {
            // Moves along the boss's own forward axis, scaled by Tool.deltaTime so it covers
            // MoveSpeed units per second.
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
        }
    }
}
