/*
 * The owner calls UpdateRotate with whether the player is attacking. While attacking or moving in
 * the Attack, SpecialAttack or Idle state, it turns this transform left or right, eases GunTF
 * toward the target or straight forward, and returns true. Otherwise it restores the angles
 * captured on enable, easing the gun back at half speed, and returns false.
 */
using UnityEngine;

public class SetGunTFRotate : MonoBehaviour
{
    [CNName("旋转的枪口")]
    public Transform GunTF;

    public Player playerSelf;
    Transform myTF;
    Vector3 initSelfAngle, initGunAngle;
    void Awake()
    {
        myTF = transform;
    }
    void OnEnable()
    {
        // The rest angles are captured on each enable and used whenever the gun is not aiming.
        initSelfAngle = myTF.localEulerAngles;
        initGunAngle = GunTF.localEulerAngles;
    }
    public bool UpdateRotate(bool beAttack)
    {
        if (beAttack || playerSelf.beMoveIng)
        {
            if (playerSelf.curStateType == Player.StateEnum.Attack
          || playerSelf.curStateType == Player.StateEnum.SpecialAttack
          || playerSelf.curStateType == Player.StateEnum.Idle)
            {
                // World yaw 0 faces right and 180 faces left, following isLookRight.
                myTF.eulerAngles = new Vector3(0, playerSelf.isLookRight ? 0 : 180, 0);
                Quaternion targetRotaion;
                //射击中
                if (beAttack && playerSelf.AutoAttackEnemy != null
               && !playerSelf.AutoAttackEnemy.BeInvincible
               && !playerSelf.AutoAttackEnemy.isDead
               && CameraMgr.self.IsInCameraViewZ(playerSelf.AutoAttackEnemy.myTF.position.z))
                {
                    // Pitch-only aim: X is ignored and the Z gap is taken as positive.
                    Vector3 temp = Vector3.zero;
                    temp.y = playerSelf.AutoAttackEnemy.GetShootTarPos().y - GunTF.position.y;
                    temp.z = Mathf.Abs(playerSelf.AutoAttackEnemy.GetShootTarPos().z - GunTF.position.z);
                    targetRotaion = Quaternion.LookRotation(temp);
                }
                else
                {
                    targetRotaion = Quaternion.LookRotation(Vector3.forward);
                }
                GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, targetRotaion, Tool.deltaTime * 10);
                return true;
            }
        }
        myTF.localEulerAngles = initSelfAngle;
        GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.Euler(initGunAngle), Tool.deltaTime * 5);
        return false;
    }
}
