/*
 * Turns on activiteObj the first time a player-layer collider enters this trigger, switching Data
 * into attack mode with free enemy creation. Once Data's destroyable-object list is empty, it
 * hides itself and clears attack mode.
 */
using UnityEngine;

public class DecorateActivite : MonoBehaviour {

    [CNName("激活的物体")]
    public GameObject activiteObj;
    private bool isTriggered = false;

    void Start()
    {

    }

    void Update()
    {
        if (isTriggered && Data.self.curDestroyObj.Count == 0)
        {
            gameObject.SetActive(false);
            Data.self.isAttackMode = false;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        //只有第一次触幕有效
        if (!isTriggered && other.gameObject.layer == Data.self.playerLayer)
        {
            WDebug.WLog("玩家进入触发");
            isTriggered = true;
            activiteObj.SetActive(true);
            Data.self.isAttackMode = true;
            ChapterMgr.self.CurEnemyCreatType = EnemyCreatType.Freedom;

        }
    }
}
