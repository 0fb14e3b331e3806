/*
 * Defines a shielded enemy whose shield absorbs damage until its chapter-scaled shield HP runs
 * out. Its ShieldBreak, ShieldDoublt and MoveAttack animation states then decide whether it
 * charges the target or drops the shield and fights on with normal HP. While shielded it walks at
 * its own speed for a limited time and uses attack index 1. It also cannot be pulled by tornadoes,
 * gets no bubble, and is aimed at through a dedicated point. The shared beShieldIng flag is set on
 * enable and cleared by the state behaviours, which then call GetAttackI and then SetHp.
 */
using DG.Tweening;
using UnityEngine;
public class Monster_Shield : Enemy
{
    [CNName("持盾攻击点", false)]
    public Transform shootShieldTarPos;
    [CNName("盾牌血量", false)]
    public int ShieldHp;
    [CNName("关卡等级增加血量", false)]
    public int ShieldAddHpWithLV;
    [CNName("移动攻击特效", false)]
    public GameObject moveAttackEffect;
    [CNName("盾牌", false)]
    public GameObject ShieldObj;  
    [CNName("面包", false)]
    public GameObject BreadObj;  

    public AnimatorEvent shieldBreakEffect;
    public GameObject doubtEffect;
    public GameObject angryEffect;
    [System.NonSerialized]
    public bool beShieldIng;
    int curShieldHp;
    protected override void SubOnEnable()
    {
        // Shield HP scales with chapter level; for example, 100 plus 20 per level at level 3 gives
        // 160, which also becomes curHp and maxHp so the health bar tracks the shield.
        curShieldHp = ShieldHp + ShieldAddHpWithLV * Data.self.GetChapterLv();
        curHp = curShieldHp;
        maxHp = curShieldHp;
        beShieldIng = true;
        if (ShieldObj)
        {
            ShieldObj.SetActive(true);
        }
        if (BreadObj)
        {
            BreadObj.SetActive(true);
        }
    }
    public override void SetComeState()
    {
        // Layer -1 lets the animator play the first state named Walk, starting at normalized time
        // 0.
        myAnimator.Play("Walk", -1, 0f);
        curStateType = StateEnum.Walk;
    }
    /// <summary>
    /// The angry effect shows only when the enemy is unshielded and its clip is MoveAttack or
    /// Attack; it is hidden otherwise.
    /// </summary>
    void UpdateExpression()
    {
        if (beShieldIng)
            return;
        if (curAnimatorStateInfo.IsName("MoveAttack") || curAnimatorStateInfo.IsName("Attack"))
        {
            if (!angryEffect.activeSelf)
            {
                angryEffect.SetActive(true);
            }
        }
        else
        {
            if (angryEffect.activeSelf)
            {
                angryEffect.SetActive(false);
            }
        }
    }
    //重载是否可以接受攻击力伤害
    protected override bool IsCanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0f)
    {
        // While shielded, each hit drains both curHp and the shield, turns the enemy red and
        // refreshes the bar, but returns false so the normal damage path never runs. At zero
        // shield the bar is hidden and ShieldBreak begins.
        if (beShieldIng)
        {
            if (curShieldHp < 0)
                return false;
            curHp -= attack;
            curShieldHp -= attack;
            SetTurnRed();
            if(!Data.self.isDirectStart)
            {
                myShowHpBar.ChangeBloodBar();
            }          
            if (curShieldHp <= 0)
            {
                if (!Data.self.isDirectStart)
                {
                    myShowHpBar.SetBloodDisappear();
                }
                SetState(StateEnum.ShieldBreak);
            }
            return false;
        }
        return true;
    }
    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        // Red hits only flash. Other hurt types take their base effect only during MoveAttack, and
        // only for FlyAway, Down and HardHurt, so in every other state such hits cause no
        // knockback or stun.
        if (hurtType == HurtType.Red)
        {
            SetTurnRed();
        }
        else if (curStateType == StateEnum.MoveAttack)
        {
            if (hurtType == HurtType.FlyAway || hurtType == HurtType.Down || hurtType == HurtType.HardHurt)
            {
                base.SetHurtTypeBuff(hurtType, force, debuffTm);
            }
        }
    }
    public override Vector3 GetShootTarPos()
    {
        // Shots aim at shootShieldTarPos while any shield HP remains, and at the base point
        // afterwards.
        if (curShieldHp > 0)
            return shootShieldTarPos.position;
        else
            return base.GetShootTarPos();
    }
    public override void GetAttackI()
    {
        // Index 1 is the shielded attack and 0 the unshielded one; oldAttackCD is taken from the
        // chosen skill, so beShieldIng must already be cleared when switching.
        if (beShieldIng)
        {
            curAttackI = 1;
        }
        else
        {
            curAttackI = 0;
        }
        oldAttackCD = attacks[curAttackI].skillCd;
    }
    public void SetHp()
    {
        // Replaces the shield values that SubOnEnable put in curHp and maxHp with the normal pool;
        // for example, baseBlood 50 and bloodAdd 10 at level 2 give 70.
        maxHp = baseBlood + bloodAdd * Data.self.GetChapterLv();
        curHp = maxHp;
    }
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        if (beShieldIng)
            return false;
        return base.GetIsCanBeAdsorption(tornado);
    }
    public override bool CreateBubble()
    {
        if (!beShieldIng)
        {
            return base.CreateBubble();
        }
        return false;
    }
}
/// <summary>
/// Charge state: moves forward at moveAttackSpeed each frame. Once in reach of the target along z,
/// it drops the shield, switches to the normal attack and HP, hits the target with
/// moveAttackHurtType, and goes Idle.
/// </summary>
public class MoveAttackShield : StateMachineBehaviour
{
    Monster_Shield target;
    public int moveAttackSpeed;
    public HurtType moveAttackHurtType;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        target.moveAttackEffect.gameObject.SetActive(true);
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.MoveAttack)
        {
            return;
        }
        target.myTF.Translate(Vector3.forward * moveAttackSpeed * Tool.deltaTime);
        if (!target.moveAttackEffect.activeSelf)
        {
            target.moveAttackEffect.gameObject.SetActive(true);
        }
        if (target.attackTargetObj != null)
        {
            // In reach when the z gap is within the target's width, or when gap minus width is
            // under canAttackDis; for example, gap 5, width 2 and canAttackDis 4 pass the second
            // test since 3 < 4.
            if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
              Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
            {
                // beShieldIng is cleared first so GetAttackI picks index 0 and its cooldown before
                // the normal HP is set.
                target.beShieldIng = false;
                target.GetAttackI();
                target.SetHp();
                target.attackTargetObj.SetReceiveAttack(target.GetDamage(), Vector3.zero, false, moveAttackHurtType);
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.moveAttackEffect.gameObject.SetActive(false);
    }
}
/// <summary>
/// Advances the shield break effect in step with the clip, then moves to ShieldDoublt after one
/// full play.
/// </summary>
public class ShieldBreakShield : StateMachineBehaviour
{
    Monster_Shield target;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        target.shieldBreakEffect.SetInit();
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.ShieldBreak)
        {
            return;
        }
        target.shieldBreakEffect.UpdateAnima(stateInfo);
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.ShieldDoublt);
        }
    }
}
/// <summary>
/// When the doubt clip ends, a target still in reach starts MoveAttack with the shield up.
/// Otherwise, including when there is no target, the shield is dropped and the enemy idles with
/// normal HP.
/// </summary>
public class ShieldDoubltShield : StateMachineBehaviour
{
    Monster_Shield target;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        target.doubtEffect.gameObject.SetActive(true);
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.ShieldDoublt)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            if (target.attackTargetObj != null)
            {
                if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
                  Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
                {
                    target.SetState(Enemy.StateEnum.MoveAttack);
                }
                else
                {
                    target.beShieldIng = false;
                    target.GetAttackI();
                    target.SetHp();
                    target.SetState(Enemy.StateEnum.Idle);
                }
            }
            else
            {
                target.beShieldIng = false;
                target.GetAttackI();
                target.SetHp();
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
}
/// <summary>
/// Walks toward the target. It goes Idle when there is no live target or the target is in reach.
/// While shielded the walk also ends after moveTm seconds; unshielded, MAX_VAL pushes that limit
/// out of practical reach.
/// </summary>
public class WalkShield : StateMachineBehaviour
{
    Monster_Shield target;
    public float moveTm = 0f;
    float moveStopTm = 0f;
    const float MAX_VAL = 10000000f;
    public float moveSpeedWithShield;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        // ShieldValue is set once per entry, so the animator sees the shield flag the enemy had
        // when the walk began.
        animator.SetFloat("ShieldValue", target.beShieldIng ? 1 : 0);
        // For example, entering at time 3 with moveTm 1.5 stops at 4.5; unshielded the stop time
        // is 3 + 10000000.
        moveStopTm = target.beShieldIng ? Tool.time + moveTm : Tool.time + MAX_VAL;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Walk)
        {
            return;
        }
        if (target.attackTargetObj == null || target.attackTargetObj.isDead)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else
        {
            if (target.attackTargetObj != null)
            {
                if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
                   Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
                {
                    target.SetState(Enemy.StateEnum.Idle);
                    return;
                }
            }
            // The shielded walk uses moveSpeedWithShield; otherwise the enemy's own MoveSpeed is
            // used.
            target.myTF.Translate(Vector3.forward * (target.beShieldIng ? moveSpeedWithShield : target.MoveSpeed) * Tool.deltaTime);
            if (Tool.time >= moveStopTm)
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
}
