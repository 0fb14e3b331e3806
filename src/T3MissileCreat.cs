/*
 * Launches one pooled object per spawns entry at this transform when the object is enabled, either
 * at once or after the entry's delayTime. Every object launched in this activation is collected in
 * CreatBullet. Once all of them exist, a coroutine waits skyWaitTm, gathers the ground and sky
 * enemies within the camera's Z view, and gives each missile a target through T3Missile.SetTarget,
 * spreading them across those enemies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class T3MissileCreat : MonoBehaviour
{
    private Transform CreatPointTF;
    public Vector3 CreatRotate;

    public float skyWaitTm;

    [Serializable]
    public class Spawn
    {
        public GameObject Objs;
        public float delayTime;
        [NonSerialized]
        public float curDelayTime;
        public Vector3 addPointLocalV3;
    }

    public Spawn[] spawns;

    void Awake()
    {
        CreatPointTF = this.transform;
    }

    bool isAlreadSetTarget;
    void OnEnable()
    {
        // The list is cleared so its count matches this activation only, which is what the target
        // check compares against spawns.Length.
        CreatBullet.Clear();
        isAlreadSetTarget = false;
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].delayTime > 0)
            {
                spawns[i].curDelayTime = spawns[i].delayTime;
            }
            else
            {
                // Entries with no delay launch immediately and are never counted down.
                SetSpawn(spawns, i);
            }
        }
    }

    void SetCheckDelaySpawn()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].curDelayTime > 0)
            {
                // Only entries with positive remaining time count down. Each launches once, on the
                // frame its time reaches zero or below.
                spawns[i].curDelayTime -= Tool.deltaTime;
                if (spawns[i].curDelayTime <= 0)
                {
                    SetSpawn(spawns, i);
                }
            }
        }

        // isAlreadSetTarget keeps the coroutine to a single start per enable. With an empty spawns
        // array it starts at once with no missiles.
        if (CreatBullet.Count == spawns.Length && !isAlreadSetTarget)
        {
            StartCoroutine(SetBulletTarget());
            isAlreadSetTarget = true;
        }
    }

    List<GameObject> CreatBullet = new List<GameObject>();
    private void SetSpawn(Spawn[] spawns, int index)
    {
        // addPointLocalV3 is added on world axes without being rotated by the transform.
        GameObject go = Data.self.objectPool.SetSpawn(
			spawns[index].Objs, spawns[index].addPointLocalV3 + this.CreatPointTF.position, CreatPointTF.rotation * Quaternion.Euler(this.CreatRotate)
            );

        CreatBullet.Add(go);
    }

    List<Biont> enemyList = new List<Biont>();
    IEnumerator SetBulletTarget()
    {
        // The wait uses scaled time, and the enemy list is built only after it, so it reflects who
        // is in view at that moment.
        yield return new WaitForSeconds(skyWaitTm);

        enemyList.Clear();
        enemyList.AddRange(Data.self.curGroundEnemyBionts);
        enemyList.AddRange(Data.self.curSkyEnemyBionts);

        for (int i = enemyList.Count - 1; i >= 0; i--)
        {
            if (!CameraMgr.self.IsInCameraViewZ(enemyList[i].myTF.position.z))
            {
                enemyList.Remove(enemyList[i]);
            }
        }

        switch (enemyList.Count)
        {
            // With no enemies, each missile aims one unit along world Z from its own position.
            case 0:
                //没有怪，瞄准其他方向
                for (int i = 0; i < CreatBullet.Count; i++)
                {
                    CreatBullet[i].GetComponent<T3Missile>().SetTarget(
                        CreatBullet[i].transform.position + Vector3.forward, i);
                }
                break;
            case 1:
                for (int i = 0; i < CreatBullet.Count; i++)
                {
                    CreatBullet[i].GetComponent<T3Missile>().SetTarget(
                       enemyList[0].myTF.position, i);
                }
                break;
            // Cases 2 and 3 read CreatBullet[0] to [3] directly, so spawns must hold at least four
            // entries for them, and any missile past the fourth gets no target. With two enemies,
            // missiles 0 and 1 take the first and missiles 2 and 3 take the second.
            case 2:
                CreatBullet[0].GetComponent<T3Missile>().SetTarget(
                  enemyList[0].myTF.position, 0);
                CreatBullet[1].GetComponent<T3Missile>().SetTarget(
                  enemyList[0].myTF.position, 1);

                CreatBullet[2].GetComponent<T3Missile>().SetTarget(
                  enemyList[1].myTF.position, 2);
                CreatBullet[3].GetComponent<T3Missile>().SetTarget(
                 enemyList[1].myTF.position, 3);
                break;
            // With three enemies, missile 0 takes the first, missile 1 the second, and missiles 2
            // and 3 share the third.
            case 3:
                CreatBullet[0].GetComponent<T3Missile>().SetTarget(
                  enemyList[0].myTF.position, 0);
                CreatBullet[1].GetComponent<T3Missile>().SetTarget(
                 enemyList[1].myTF.position, 1);
                CreatBullet[2].GetComponent<T3Missile>().SetTarget(
                  enemyList[2].myTF.position, 2);
                CreatBullet[3].GetComponent<T3Missile>().SetTarget(
                 enemyList[2].myTF.position, 3);
                break;
            // With four or more, missile i takes enemy i, wrapping round when missiles outnumber
            // enemies.
            default:
                for (int i = 0; i < CreatBullet.Count; i++)
                {
                    CreatBullet[i].GetComponent<T3Missile>().SetTarget(
                       enemyList[i % enemyList.Count].myTF.position, i);
                }
                break;
        }
    }

    void Update()
    {
        SetCheckDelaySpawn();
    }
}
