/*
 * Animator state behaviour for the virus flying in. On entry it resumes path movement. Once the
 * virus is inside the camera range, it makes the virus hittable, gives fly control back, switches
 * to SkyMove and opens the chapter's appearance dialog.
 */
using UnityEngine;
using DG.Tweening;

public class FlyMoveInVirus : StateMachineBehaviour
{
    Virus target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
        }
        if (target.movePathControl) target.movePathControl.SetStop(false);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Virus.StateEnum.FlyMoveIn) return;
        // Polled every frame of FlyMoveIn. The guard above only compares curStateType, so the
        // hand-off runs on each frame where the check passes and the state is still FlyMoveIn.
        if (Tool.CheckInCamera(target.myTF, target.distanceCamera))
        {
            if (FollowC.self) FollowC.self.IsStandBy = false;
            Data.self.beBtnDisable = false;
            target.BeInvincible = false;
            target.SetState(Virus.StateEnum.SkyMove);
            FollowC.self.SetFlyControl(true);
            PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_LJAppear);
        }
    }

}
