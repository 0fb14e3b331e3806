/*
 * Spawns one flying wave's EnemyInitial entries in order, each after the previous entry's NextTime
 * scaled by timeAdd, at heights and depths taken from the FlyShootModel camera limits and at the
 * follower's x. A beDeadCreat entry stops further spawning until it dies or is deactivated. The
 * static enemyList is shared by every instance and is cleared whenever any instance is enabled.
 * Non-goods spawns are added to it, and entries are taken out through RemoveFlyEnemy. The wave
 * reports itself over once every entry has spawned and that list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyEnemyWaveCreat : MonoBehaviour
{
    public float waitTime;
    public EnemyInitial[] enemyCreats;
    int curEnemyCreatIndex;
    float curWaitTime;
    float NextWaitTime;
    /// <summary>
    /// Goods spawns are never added, so they never hold a wave open.
    /// </summary>
    public static List<GameObject> enemyList = new List<GameObject>();
    Biont DeadBiontObj;
    bool beDeadCreatObj;
    bool beWaveCreatOver;
    float timeAdd;

    private void OnEnable()
    {
        curEnemyCreatIndex = 0;
        curWaitTime = 0;
        NextWaitTime = 0;
        timeAdd = 1;
        beDeadCreatObj = false;

        beWaveCreatOver = false;
        enemyList.Clear();
    }

    private void OnDisable() => DeadBiontObj = null;

    private void Update()
    {
        // A destroyed tracked object makes this check false, which also lets spawning resume.
        if (beDeadCreatObj && DeadBiontObj)
        {
            if (DeadBiontObj.isDead || !DeadBiontObj.gameObject.activeSelf)//死亡生成的物品死亡
            {
                beDeadCreatObj = false;
                DeadBiontObj = null;
            }
            return;
        }
        if (curEnemyCreatIndex >= enemyCreats.Length)
        {
            // Stays false while any tracked enemy remains, which blocks FlyEnemyWave from moving
            // on.
            if(enemyList.Count<=0) beWaveCreatOver = true;
            return;
        }

        CreateEnemy();
    }

    void CreateEnemy()
    {
        EnemyInitial enemyInitial = enemyCreats[curEnemyCreatIndex];
        // NextWaitTime starts at 0, so the first entry spawns on the first Update; later, NextTime
        // 2 with timeAdd 2 spawns after 1 second.
        curWaitTime += Time.deltaTime*timeAdd;
        if (curWaitTime < NextWaitTime) return;
        // Example: a Y limit of 0, a Y area of 10 and CreatPositionOfViewY 0.5 give a height of 5;
        // z follows the same rule with the X factor.
        float yAdd = FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea * enemyInitial.CreatPositionOfViewY;
        float zAdd = FlyShootModel.self.cameraLimitZ + FlyShootModel.self.cameraZArea * enemyInitial.CreatPositionOfViewX;
        Vector3 pos = new Vector3(FollowC.self.myTF.position.x, yAdd, zAdd);
        GameObject enemyObj = Data.self.objectPool.SetSpawn(enemyInitial.enemyObj, pos, Quaternion.identity).gameObject;
        CoinSpawn coinCreat = enemyObj.GetComponent<CoinSpawn>();
        if (coinCreat && FlyShootModel.self.isAccelerate)
        {
            coinCreat.SetDoubleSpeed(FlyShootModel.self.pathSpeedAdd);
        }
        ObjectBase objBase = enemyObj.GetComponent<ObjectBase>();
        if (objBase)
        {
            MovePathControl pathControl = objBase.GetComponent<MovePathControl>();
            if (pathControl)
            {
                pathControl.SetInit(enemyInitial.movePaths);
            }
            BossFly bossFly = objBase.GetComponent<BossFly>();
            if (bossFly)
            {
                bossFly.SetBossFlyInSky(true);
            }
            Virus virus = objBase.GetComponent<Virus>();
            if (virus)
            {
                virus.SetBossFlyCome();
            }
            if (enemyInitial.beDeadCreat)
            {
                DeadBiontObj = objBase;
                beDeadCreatObj = true;
            }
            if (FlyShootModel.self.isAccelerate)
            {
                objBase.SetDoubleSpeed(FlyShootModel.self.pathSpeedAdd);
            }
            if (objBase.objEnum != ObjectEnum.OBJ_Goods)
            {
                AddCreateFlyEnemy(objBase.gameObject);
            }
        }

        curEnemyCreatIndex++;
        curWaitTime = 0;
        NextWaitTime = enemyInitial.NextTime;
    }

    public bool BeCreatWaveOver()
    {
        return beWaveCreatOver;
    }

    public static void AddCreateFlyEnemy(GameObject obj)
    {
        enemyList.Add(obj);
    }

    public static void RemoveFlyEnemy(GameObject obj)
    {
        if (enemyList.Contains(obj))
        {
            enemyList.Remove(obj);
        }
    }

    public void SetDoubleSpeed(float speedAdd)
    {
        // A factor of zero or below falls back to normal speed.
        timeAdd = speedAdd > 0 ? speedAdd : 1;
    }
}
