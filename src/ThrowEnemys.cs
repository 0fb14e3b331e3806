/*
 * Throws the configured enemies one at a time on a schedule, then switches itself off; enabling it
 * again starts from the first entry. Each enemy comes from the object pool at the boss's X and the
 * throw point's Y and Z. It is sped up during acceleration and given its movement paths.
 */
using UnityEngine;

public class ThrowEnemys : MonoBehaviour
{

    public Transform throwPoint;//投射点
    public Transform bossTF;
    public GameObject throwHandEffect;
    public float yRange;//随机偏移范围
    public ThrowEnemy[] enemys;
    int throwI;//投射到第几个怪了
    float throwTm;
    private void OnEnable()
    {
        // A throw time of 0 makes the first throw happen on the first Update where Tool.time is at
        // least 0.
        throwI = 0;
        throwTm = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (throwI >= enemys.Length)
        {
            //投射完成结束
            gameObject.SetActive(false);
            return;
        }
        if (Tool.time >= throwTm)
        {
            //投射时间到了就开始生成
            AddThrowEnemy();

        }
    }

    void AddThrowEnemy()
    {
        //生成一个怪兽
        Vector3 posV3 = throwPoint.transform.position;
        posV3.Set(bossTF.position.x, posV3.y + Random.Range(-yRange, yRange), posV3.z);//随机一些偏移值
        if (throwHandEffect)//上手的特效
        {
            Data.self.objectPool.SetSpawn(throwHandEffect, posV3, Quaternion.identity, null, true);
        }
        GameObject item = Data.self.objectPool.SetSpawn(enemys[throwI].nomalEnemy, posV3, Quaternion.identity, null, true);
        if (FlyShootModel.self.isAccelerate)
        {
            //如果处于加速状态，也要让生成的怪物加速
            item.GetComponent<SpecialEnemy>().SetDoubleSpeed(FlyShootModel.self.pathSpeedAdd);
        }
        MovePathControl movePath = item.GetComponent<MovePathControl>();
        if (movePath)
        {
            //设置移动路径
            movePath.SetInit(enemys[throwI].addMovePaths);
        }
        // Example: a ThrowNextTime of 0.5 on the first entry spawns the second enemy 0.5 later. At
        // most one enemy is thrown per Update.
        throwTm = Tool.time + enemys[throwI].ThrowNextTime;//设置下一个投射的时间
        throwI++;//投射下标加1
    }
}
