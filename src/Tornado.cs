/*
 * Damage zone for a tornado. On enable, damage is damageBase plus damageAddWithLevel times the
 * saved level. Enemies entering the trigger are either held by adsorption and hit every attackCD,
 * or hit once on entry. A BossFly is hit once on entry. Disabling releases the held enemies and
 * stops the looping sound.
 */
using UnityEngine;
using System.Collections.Generic;
public class Tornado : MonoBehaviour
{
    int damage;
    public float attackCD = 1;
    public int damageBase;
    public int damageAddWithLevel;
    float attackTm;

    public Transform MiddleCenterTF;
    public AudioClip tornadoAC;
    List<Enemy> attractEnemies = new List<Enemy>();

    void OnEnable()
    {
        int level = GameDataSave.GetLevel(RoleType.T_Plane, FollowC.self.id);
        damage = damageBase + damageAddWithLevel * level;
        attractEnemies.Clear();
        // A zero deadline makes the first Update apply damage at once and start the cooldown.
        attackTm = 0;
        if (tornadoAC)
        {
            SoundEffectMgr.self.SetPlayloopAC(tornadoAC);
        }
    }
    void Update()
    {
        if (Tool.time >= attackTm)
        {
            attackTm = attackCD + Tool.time;
            SetDamage();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.enemyLayer)
        {
            return;
        }
        var tempEnemy = other.GetComponent<Enemy>();
        if (tempEnemy == null)
        {
            var boss = other.GetComponent<BossFly>();
            if (boss)
            {
                boss.SetReceiveAttack(damage, Vector3.zero, false);
            }
            return;
        }
        // A held enemy that enters again is ignored, so it is neither added twice nor hit here.
        if (attractEnemies.Contains(tempEnemy))
        {
            return;
        }
        //吸附吸附成功后不加伤害
        if (tempEnemy.GetIsCanBeAdsorption(this))
        {
            attractEnemies.Add(tempEnemy);
        }
        else
        {
            tempEnemy.SetReceiveAttack(damage, Vector3.zero, false);
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < attractEnemies.Count; i++)
        {
            attractEnemies[i].SetOverAdsorption();
        }
        SoundEffectMgr.self.SetPlayloopAC(false);
    }
    void SetDamage()
    {
        for (int i = 0; i < attractEnemies.Count; i++)
        {
            attractEnemies[i].SetReceiveAttack(damage, Vector3.zero, false);
        }
    }
}
