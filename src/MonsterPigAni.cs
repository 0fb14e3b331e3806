/*
 * Drives a pig's entrance in numbered steps. Step 1 slides it along Z by moveDistance after
 * moveDelay, 2 jumps it by jumpPos, 3 drops it by downPos, and 4 hands over to MonsterPig.PigRun.
 * Any other step does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class MonsterPigAni : MonoBehaviour
{
    [CNName("执行动作的猪", false)]
    public Transform movePig;
    [CNName("平移距离", false)]
    public float moveDistance;
    [CNName("平移延迟", false)]
    public float moveDelay;
    [CNName("平移轴时间", false)]
    public float moveTime;
    [CNName("跳起距离", false)]
    public Vector3 jumpPos;
    [CNName("跳起时间", false)]
    public float jumpTime;
    [CNName("下落位置", false)]
    public Vector3 downPos;

    /// <summary>
    /// 猪出场动作分布
    /// </summary>
    public void OnComeInAni(int step)
    {
        switch (step)
        {
            case 1:
                //移动
                movePig.DOMoveZ(movePig.position.z + moveDistance, moveTime).SetDelay(moveDelay);
                break;
            case 2:
                //跳起
                movePig.DOMove(movePig.position + jumpPos, jumpTime);
                break;
            case 3:
                //下落
                movePig.DOMove(movePig.position + downPos, jumpTime);
                break;
            case 4:
                //开始跑
                movePig.GetComponent<MonsterPig>().PigRun();
                break;
        }

    }
}
