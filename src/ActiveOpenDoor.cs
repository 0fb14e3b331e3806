/*
 * Each time a player-layer collider enters, rotates Door in local space to rotationAngle over
 * rotationTime at constant speed. Only when that tween completes does it activate MonsterStartObj,
 * so enemy counting starts after the door is fully open.
 */
using DG.Tweening;
using UnityEngine;


/// <summary>
/// 激活打开门
/// </summary>
public class ActiveOpenDoor : MonoBehaviour {

    [CNName("要打开的门", false)]
    public GameObject Door;
    [CNName("旋转角度", false)]
    public Vector3 rotationAngle;
    [CNName("旋转时间", false)]
    public float rotationTime;
    [CNName("生成怪物的触发器", false)]
    public GameObject MonsterStartObj;

    void Start () {
		
	}
	
	void Update () {
		
	}

    void OnTriggerEnter(Collider colliderObj)
    {
        if (colliderObj.gameObject.layer == Data.self.playerLayer) {
            //打开门
            OpenDoor();           
        }
    }

    void OpenDoor()
    {
        Door.transform.DOLocalRotate(rotationAngle, rotationTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            //开始计算敌人数量
            MonsterStartObj.SetActive(true);
        });
    }


}
