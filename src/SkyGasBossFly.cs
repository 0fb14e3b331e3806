/*
 * Steps the flying boss through three SkyGas clips with the animator integer GasI. After SkyGas_01
 * finishes, it sets 1, spawns the gas effect and plays the gas sound. After SkyGas_02 has looped
 * GasAniLoops times, it sets 2 and hides the effect. After SkyGas_03 finishes, it resets GasI to 0
 * and switches the boss to Escape.
 */
using UnityEngine;

public class SkyGasBossFly : StateMachineBehaviour
{
    BossFly target;
    /// <summary>
    /// The spawned gas effect. While it is set, the spawn step does not repeat and the hide step
    /// has something to hide, so each runs once per cycle.
    /// </summary>
    GameObject gasAni;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.SkyGas)
        {
            return;
        }
        if (stateInfo.IsName("SkyGas_01"))
        {
            if (stateInfo.normalizedTime >= 1 && gasAni == null)
            {
                target.myTF.eulerAngles = new Vector3(0, 0, 0);
                animator.SetInteger("GasI", 1);
                SoundEffectMgr.self.SetPlayEffectAC(target.GasAudioClip);
                gasAni = Data.self.objectPool.SetSpawn(target.SkyGasAniObj, target.SkyGasAniPos.position, Quaternion.identity, null, true);
            }
        }
        else if (stateInfo.IsName("SkyGas_02"))
        {
            // normalizedTime counts completed loops, so a GasAniLoops of 3 waits until the third
            // pass of SkyGas_02 ends.
            if (stateInfo.normalizedTime >= target.GasAniLoops)
            {
                if (gasAni)
                {
                    animator.SetInteger("GasI", 2);
                    gasAni.SetActive(false);
                    gasAni = null;
                }
            }
        }
        else if (stateInfo.IsName("SkyGas_03"))
        {
            if (stateInfo.normalizedTime >= 1)
            {
                animator.SetInteger("GasI", 0);
                target.SetState(ObjectBase.StateEnum.Escape);
                target.SetShowEscapeEffect(true);
                // The escape camera is spawned at the fly camera's position only if the boss holds
                // none yet. It is kept on the boss for later escapes.
                if (target.bossEscapeCameraAni == null && target.bossEscapeCamera)
                {
                    GameObject cameraAni = Data.self.objectPool.SetSpawn(target.bossEscapeCamera, FlyShootModel.self.thisCamera.transform.position, Quaternion.identity, null, true);
                    target.bossEscapeCameraAni = cameraAni.GetComponent<Animator>();
                    cameraAni.transform.position = FlyShootModel.self.thisCamera.transform.position;
                }
                
            }
        }
    }
}
