/*
 * Sets up an enemy that faces -z, starts in Move, joins Data.self.curSkyEnemyBionts and starts the
 * shared footstep loop, with gravity off and a kinematic body. Each frame it tracks its speech
 * bubble, and it removes itself once it has entered and then left the camera view. Hits lower HP
 * and play Hurt except in SpecialIdle. Zero HP or touching the player kills it through SetDead,
 * which plays Dead and its sound. Subclasses extend it through SubInit and SubUpdate.
 */
using UnityEngine;
using DG.Tweening;
using rtools;
using AssetBundles;

/// <summary>
/// 独立的敌人，不跟随赛道
/// </summary>
public class SpecialEnemy : ObjectBase
{
    /// <summary>
    /// This static counter of enemies with a footstep clip is shared by every instance, so the loop
    /// stops only when the last one is disposed.
    /// </summary>
    public static int ShowShoesAudioNum;
    public FlyDialog.FlyDialogType dialogType;
    GameObject FlyDialogAni;
    public Transform DialogPosTF;//对话框位置
    public AudioClip ShoesMoveAudioClip;//移动脚步声音
    bool BeHasInCamera;//是否已经镜头内   
    protected override void OnInit()
    {
        myTF.rotation = Quaternion.LookRotation(Vector3.back);
        SetState(StateEnum.Move);
        Data.self.curSkyEnemyBionts.Add(this);
        PlayShoesAudio(true);
        SubInit();
        myRigidbody.useGravity = false;
        myRigidbody.isKinematic = true;
    }
    protected virtual void SubInit()
    {

    }
    protected override void OnDispose()
    {
        Data.self.curSkyEnemyBionts.Remove(this);
        PlayShoesAudio(false);
    }
    protected override void UpdateLogic()
    {
        UpdateDialogAni();
        // Off-screen removal applies only after the enemy has been seen once, so spawning outside
        // the view does not remove it at once.
        if (!BeHasInCamera && Tool.CheckInCameraRect(myTF, distanceCamera))
        {
            BeHasInCamera = true;
        }
        if (BeHasInCamera)
        {
            if (!Tool.CheckInCameraRect(myTF, distanceCamera))
            {
                SetDisappear();
                isDead = true;
            }
        }
        SubUpdate();
    }
    protected virtual void SubUpdate()
    {

    }
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0f, bool isSetDeadLine = false)
    {
        // The isDead guard stops hits after death from lowering HP further or re-entering Dead.
        if (isDead)
        {
            return;
        }
        UpdateHpNum(-attack);
        if (curStateType != StateEnum.SpecialIdle)
        {
            SetState(StateEnum.Hurt);
        }
        if (curHp <= 0)
        {
            isDead = true;
            SetDead();
        }
    }
    public override void SetDead()
    {
        SetState(StateEnum.Dead);
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
    }
    //碰撞风筝
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isDead)
        {
            Biont biont = other.gameObject.GetComponent<Biont>();
            if (biont != null)
            {
                biont.SetReceiveAttack(attackDamage, Vector3.zero, false, HurtType.NON);
            }
            // Touching the player is fatal for the enemy whatever its HP.
            isDead = true;
            SetDead();
        }
    }
    public void SetDialogAni()
    {
        // A live bubble blocks a new one; UpdateDialogAni drops the reference when the pooled
        // bubble deactivates, which allows the next.
        if (FlyDialogAni && FlyDialogAni.activeSelf)
            return;
        if (!Data.self.isDirectStart)
        {
            FlyDialogAni = Data.self.uiPool.SetSpawn(Data.self.FlyDialogObj, myTF.position, Quaternion.identity, null, true);
            FlyDialogAni.GetComponent<FlyDialog>().SetDialog(dialogType, this);
        }
    }
    void UpdateDialogAni()
    {
        if (FlyDialogAni)
        {
            if (!FlyDialogAni.activeSelf)
            {
                FlyDialogAni = null;
            }
        }
    }
    void PlayShoesAudio(bool isplay)
    {
        if (ShoesMoveAudioClip == null)
            return;
        if (isplay)
        {
            // For example, two walking enemies make the count 2; disposing one leaves 1 and the
            // loop keeps playing.
            ShowShoesAudioNum++;
          SoundEffectMgr.self.SetPlayloopAC(ShoesMoveAudioClip);
        }
        else
        {
            ShowShoesAudioNum--;
            if (ShowShoesAudioNum <= 0)
            {
                SoundEffectMgr.self.SetPlayloopAC(false);
            }
        }
    }
}
