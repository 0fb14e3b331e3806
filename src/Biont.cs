/*
 * Base component for players, enemies and other objects that can be hit. It holds hit points,
 * collider and animator caches, the current attack target and the body centre. It also supplies
 * defaults that subclasses override: SetReceiveAttack does nothing, damage is one point and the
 * state is zero. Camera-visibility checks pick an axis from Data.self.isPlayerTrunX and defer to
 * CameraMgr. GetShootTarPos and GetDamagePosition give the points other code aims at and hits on.
 * InitParent ties the object to the EnemyCreat that spawned it.
 */
using UnityEngine;

public class Biont : MonoBehaviour
{
    [System.NonSerialized]
    public Transform myTF;
    [System.NonSerialized]
    public int maxHp;

    [System.NonSerialized]
    public float MyTFHeigh;
    [System.NonSerialized]
    public float myTFWidth;
    [CNName("当前血量", false)]
    public int curHp;

    [CNName("是否是Boss", false)]
    public bool isBoss;

    [System.NonSerialized]
    public Animator myAnimator;	//动画控制
    public AnimatorStateInfo curAnimatorStateInfo;
    [System.NonSerialized]
    public bool BeInvincible;	//是否无敌
    [System.NonSerialized]
    public CapsuleCollider thisCapsuleCollider;
    [System.NonSerialized]
    public bool BeTrackered;		//是否被追踪

    [CNName("当前物体攻击目标", false)]
    public Biont attackTargetObj;   //目标
    [CNName("攻击点与子弹相差多少算击中", false)]
    public float attackDistance;

    [CNName("是否需要死亡时受击浮空(显示在玩家身上时不用管)", false)]
    public bool isNeedLevitate;

    [CNName("是否是装饰层生物", false)]
    public bool isSideBiont;
    //boss拉倒侧区之后 修正位置以X轴为准
    [CNName("判断在相机内时需修正位置", false)]
    public bool isPosDistance;
    /// <summary>
    /// Scaled Z written by GetBeInCameraZ and kept between calls.
    /// </summary>
    private float fixPosZ;

    [CNName("当前怪物中心点", false)]
    public Vector3 bodyCenterV3;
    [CNName("脚下阴影", false)]
    public Transform shadowTF;
    [CNName("是否需要旋转转向", false)]
    public bool isNeedRotate = true;

    [System.NonSerialized]
    public bool isDead;	//是否死亡
    [CNName("是否处于激活状态", false)]
    public bool isAwake;

    [System.NonSerialized]
    public HurtType curDebuffType;			//当前debuff

    public BiontType biontType;
    protected EnemyCreat parentCreate;

    /// <summary>
    /// Looks the Animator up in children on the first call and caches it in myAnimator;
    /// GetCapsuleCollider does the same on this object.
    /// </summary>
    public Animator GetAnimator()
    {
        if (myAnimator == null)
            myAnimator = GetComponentInChildren<Animator>();
        return myAnimator;
    }
    public CapsuleCollider GetCapsuleCollider()
    {
        if (thisCapsuleCollider == null)
        {
            thisCapsuleCollider = GetComponent<CapsuleCollider>();
        }
        return thisCapsuleCollider;
    }

    public virtual Vector3 getbodyCenterV3()
    {
        return bodyCenterV3;
    }
    /// <summary>
    /// Checks the X axis when Data.self.isPlayerTrunX is set and the Z axis otherwise.
    /// </summary>
    public bool GetBeInCamera(float distance = 0)
    {
        return Data.self.isPlayerTrunX ? GetBeInCameraX() : GetBeInCameraZ();
    }

    public bool GetBeInCameraZ()
    {
        // For objects flagged isPosDistance, the test uses the camera corners at the object's own
        // X distance from the camera, so its Z is judged against the view span at that depth.
        // fixPosZ scales Z by the ratio of the getCornersPos span to that span.
        if (isPosDistance)
        {
            float distanceT = CameraMgr.self.transform.position.x - transform.position.x;
            fixPosZ = (CameraMgr.self.getCornersPos()[1].z - CameraMgr.self.getCornersPos()[0].z) / (CameraMgr.self.GetCorners(distanceT)[1].z - CameraMgr.self.GetCorners(distanceT)[0].z) * transform.position.z;
            float xmin = CameraMgr.self.getCornersPos()[0].z;
            float xmax = CameraMgr.self.getCornersPos()[1].z;
            float ymin = CameraMgr.self.GetCorners(distanceT)[0].z;
            float ymax = CameraMgr.self.GetCorners(distanceT)[1].z;
            WDebug.WLog(xmin, xmax, ymin, ymax, fixPosZ, transform.position.z);
            return transform.position.z <= ymax && transform.position.z >= ymin;
        }
        else
        {
            return CameraMgr.self.IsInCameraViewZ(isPosDistance ? fixPosZ : transform.position.z);
        }
    }
    public bool GetBeInCameraY(float distance = 0)
    {
        return CameraMgr.self.IsInCameraViewY(transform.position.y);
    }
    public bool GetBeInCameraX()
    {
        return CameraMgr.self.IsInCameraViweX(transform.position.x);
    }
    /// <summary>
    /// 共有方法
    /// playercontrol ,Enemy,Tornado调用
    /// </summary>
    public virtual void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {

    }
    //怪物额外重写
    public virtual int GetDamage()
    {
        return 1;
    }
    //怪物额外重写
    public virtual int GetCurStateType()
    {
        return 0;
    }

    public virtual Vector3 GetShootTarPos()
    {
        // Tries the component types in a fixed order, Enemy first, and takes the first one that
        // has an aim point. An object matching none of them falls back to bodyCenterV3.
        if (GetComponent<Enemy>())
        {
            // An Enemy without an aim point returns its body centre.
            if (((Enemy)this).shoottarpos == null)
            {
                return bodyCenterV3;
            }
            return ((Enemy)this).shoottarpos.position;
        
        }
        else if (GetComponent<BossFly>() && GetComponent<BossFly>().shootTargetPoint)
            return GetComponent<BossFly>().shootTargetPoint.position;

        else if (GetComponent<Virus>() && GetComponent<Virus>().shootTargetPoint)
            return GetComponent<Virus>().shootTargetPoint.position;
        else if (GetComponent<Cage>() && GetComponent<Cage>().shootTargetPoint)
            return GetComponent<Cage>().shootTargetPoint.position;
        else if (GetComponent<DestroyObjScene>() && GetComponent<DestroyObjScene>().shootTargetPoint)
            return GetComponent<DestroyObjScene>().shootTargetPoint.position;
        else
        {
            return bodyCenterV3;
        }
    }
    /// <summary>
    /// 获取受击点
    /// </summary>
    public virtual Vector3 GetDamagePosition(Vector3 damagePos)
    {
        //z轴方向
        float Hydown = bodyCenterV3.y - thisCapsuleCollider.height / 2;  //Y轴底 
        // The collider field is read directly rather than through GetCapsuleCollider, so it must
        // already be assigned before this is called.
        float Hyup = bodyCenterV3.y + thisCapsuleCollider.height / 2;  //Y轴顶
        float Hzdown = bodyCenterV3.z - thisCapsuleCollider.radius;  //Z轴 前
        float Hzup = bodyCenterV3.z + thisCapsuleCollider.radius; //Z轴 后
        // Clamps a hit point to the capsule around bodyCenterV3. Y is limited to the cylinder part
        // plus one radius at each end, Z to one radius either side of the centre, and X is left
        // alone. Example: a centre at y 1 with height 2 and radius 0.5 gives Y limits of -0.5 and
        // 2.5, so a hit at y 4 becomes 2.5.
        if (damagePos.y > Hyup + thisCapsuleCollider.radius)
        {
            damagePos.y = Hyup + thisCapsuleCollider.radius;
        }
        else if (damagePos.y < Hydown - thisCapsuleCollider.radius)
        {
            damagePos.y = Hydown - thisCapsuleCollider.radius;
        }
        if (damagePos.z < Hzdown)
        {
            damagePos.z = Hzdown;
        }
        else if (damagePos.z > Hzup)
        {
            damagePos.z = Hzup;
        }
        return damagePos;
    }
    /// <summary>
    /// 生物消亡
    /// </summary>
    public virtual void SetDisappear()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 是否在对话中不执行Enemy动作
    /// </summary>
    public virtual bool GetIsCanUpdate()
    {
        return true;
    }

    /// <summary>
    /// 设置怪物攻击目标 enemy必须重写
    /// </summary>
    public virtual void SetAttackTarget()
    {
        // Targets the player only while one exists and is alive; otherwise the target is cleared,
        // so callers must handle a null attackTargetObj.
        if (Player.self && !Player.self.isDead)
        {
            attackTargetObj = Player.self;
        }
        else
        {
            attackTargetObj = null;
        }
    }

    /// <summary>
    /// 设置怪物速度乘以传过来的值(Boss重写)
    /// </summary>
    public virtual void SetDoubleSpeed(float speedAdd)
    {

    }

    public void InitParent(EnemyCreat parent)
    {
        // Remembers the spawner and registers this object with it through AddBiontCreated.
        parentCreate = parent;
        parentCreate.AddBiontCreated(this);
    }
}
