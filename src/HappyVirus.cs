/*
 * Animator state behaviour for the virus's Happy clip. On entry it plays the sound chosen by
 * curHappyI. When the clip ends it sends the virus to SkyMove during the fly-skill teaching, and
 * otherwise to Attack with attack index 2.
 */
using UnityEngine;
using DG.Tweening;

public class HappyVirus : StateMachineBehaviour
{
    Virus target;
    public AudioClip[] happyACs;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
        }
        // curHappyI must be a valid index into happyACs; PathControl sets it from its index
        // argument.
        SoundEffectMgr.self.SetPlayEffectAC(happyACs[target.curHappyI]);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Virus.StateEnum.Happy) return;
        if (stateInfo.normalizedTime >= 1)
        {
            if (!Data.self.isDirectStart && GamePanel.self.beTeachFlySkill){
                target.SetState(Virus.StateEnum.SkyMove);
            }else{
                target.curAttackI = 2;
                target.SetState(Virus.StateEnum.Attack);
            }
        }

    }

}
