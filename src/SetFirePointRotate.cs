/*
 * Eases this transform's local rotation each frame toward the player's auto-attack target, or
 * straight forward when there is no living, non-invincible target in camera view.
 */
using UnityEngine;

public class SetFirePointRotate : MonoBehaviour
{
    Transform myTF;

    Vector3 TargetPos = new Vector3();

    void Awake()
    {
        myTF = transform;
    }

    void Update()
    {
        AdapterFire();
    }

    void AdapterFire()
    {
        if (Player.self.AutoAttackEnemy == null || Player.self.AutoAttackEnemy.BeInvincible || Player.self.AutoAttackEnemy.isDead
         || !CameraMgr.self.IsInCameraViewZ(Player.self.AutoAttackEnemy.myTF.position.z))
        {
            TargetPos = Vector3.forward;
        }
        else
        {
            // The aim ignores X and takes the Z gap as positive, so the point only pitches up or
            // down while facing forward.
            TargetPos.x = 0;
            TargetPos.y = Player.self.AutoAttackEnemy.GetShootTarPos().y - myTF.position.y;
            TargetPos.z = Mathf.Abs(Player.self.AutoAttackEnemy.GetShootTarPos().z - myTF.position.z);

        }
        myTF.localRotation = Quaternion.Slerp(myTF.localRotation, Quaternion.LookRotation(TargetPos), Tool.deltaTime * 10);
    }
}
