/*
 * Falls at MoveSpeed until it hits the scene layer, then swaps the current player for a trial
 * character picked by chapter. It either reactivates the prepared tryGameObj or instantiates a
 * prefab from GamePlayers.self.players. It then rewires the camera, follower and panel to the new
 * player and recycles itself.
 */
using UnityEngine;

public class CreatNewPlayer : MonoBehaviour {
    [CNName("生成特效")]
    public GameObject DeadEffect;
    [System.Serializable]
    public class ChapterNewPlayer
    {
        public int chapterI;
        public int playerI;
    }
    public ChapterNewPlayer[] chapterNewPlayer;
    public float MoveSpeed = 0;
    Transform MyTF;
    void Awake()
    {
        MyTF = transform;
    }
    void Update()
    {
        MyTF.Translate(MoveSpeed * -Vector3.up * Tool.deltaTime);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.sceneLayer && Player.self != null)
        {
            Data.self.beBtnDisable = false;
            // The screen shakes on landing for every character index except 4.
            if (getPlayerId() != 4)
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            //消除游戏玩家
            Vector3 roleV3 = Player.self.transform.position;
            Destroy(Player.self.gameObject);
            Data.self.objectPool.SetSpawn(DeadEffect, roleV3, Quaternion.identity, null,true);
            if (GamePlayers.self.tryGameObj)
            {
                
                GamePlayers.self.tryGameObj.SetActive(true);
                Player.self = GamePlayers.self.tryGameObj.GetComponent<Player_CarAndRobot>().playerCar;
                GamePlayers.self.tryGameObj = null;
                Player.self.myTF.position = roleV3;
                
            }
            else
            {
                Instantiate(GamePlayers.self.players[getPlayerId()], roleV3, Quaternion.identity);

            }
            Player.self.IsShiYong = true;
            // The previous index must be saved before curPlayerI is overwritten, or the trial
            // could not be undone.
            Data.self.tryLastPlayerI = Data.self.curPlayerI;
            Data.self.curPlayerI = getPlayerId();
            CameraMgr.self.SetFollowTarget(Player.self.transform);
            FollowC.self.SetPlayerTarget(Player.self);
            GamePanel.self.GetSkillCD();
            GamePanel.self.ShowTransfromBtn();
            Pool.SetRecycleOrDestroy(gameObject);
            WDebug.WLog("CreatNewRole");
            Player.self.SetTryAudioClip();
        }
    }
    int getPlayerId()
    {
        for (int i = 0; i < chapterNewPlayer.Length; i++)
        {
            if (Data.self.selectChapterI == chapterNewPlayer[i].chapterI)
            {
                return chapterNewPlayer[i].playerI;
            }
        }
        // The first entry matching the selected chapter wins. With no match, index 0 is used, both
        // here and for the prefab lookup above.
        return 0;
    }
}
