/*
 * Plays an enemy's death state and reports the death once through ShowDead. While Dead it can turn
 * toward lookQua, and isAlreadyDead, cleared on every entry, blocks a second call.
 */
using UnityEngine;
using CNAttributeTool;

/// <summary> 怪物死亡 </summary>
public class DeadPigNormal : StateMachineBehaviour
{
    private Enemy target;
    private bool isAlreadyDead = false;  //标签，，用于判定是否已经发过死亡通知

    [CNName("是否是积木飞机", false)]
    public bool isJuMuFeJi;
    
    public float rotateSpeed=10;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

        isAlreadyDead = false;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Dead)
            return;

        if (target.isHaveDeadLine)
        {
            // Slerp by rotateSpeed times the frame step eases toward lookQua; rotateSpeed 10 with
            // a 0.02 step moves a fifth of the remaining rotation each frame.
            target.myTF.rotation = Quaternion.Slerp(target.myTF.rotation, target.lookQua, rotateSpeed * Tool.deltaTime);
        }

        // This variant calls ShowDead once, without waiting for the clip to end.
        if (isJuMuFeJi)
        {
            if (isAlreadyDead == false)
            {
                isAlreadyDead = true;
                target.ShowDead();
            }
        }
        else
        {
            // Otherwise ShowDead waits until normalizedTime reaches 1, the end of the clip's first
            // play.
            if ((stateInfo.normalizedTime >= 1) && (isAlreadyDead == false))
            {
                isAlreadyDead = true;
                target.ShowDead();
            }
        }
    }

}
