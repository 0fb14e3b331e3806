/*
 * Tracks endless-mode progress: Init resets the counters and measures how far apart the stations
 * are, SetPlayerComeIn starts distance tracking, SetMissionOver counts a cleared station and
 * recycles the one before it, and Update waits for the treasure panel to close before opening
 * supplies and announcing the next wave. Enemy level is startEnemyLevel plus the stations cleared.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 无尽模式("EndLessMode"场景): 站数、前进距离、怪物等级; 每站通关后领宝箱, 再开补给面板和下一站提示, 通关的站点循环挪到最前方.
/// </summary>
public class EndLessModeMgr : MonoBehaviour
{
    public static EndLessModeMgr Instance;

    [CNName("初始怪物等级")]
    public int startEnemyLevel = 1;

    [System.NonSerialized] public int waveNum;            //已通过的站数
    [System.NonSerialized] public float moveDistance;     //前进距离(米)
    [System.NonSerialized] public float curPlayerDis;     //开始计算距离时玩家的z
    [System.NonSerialized] public int curEnemyLevel;      //当前怪物等级

    private bool isRunning;         //玩家已入场, 开始计算距离
    private bool isWaitNextWave;    //本站已通关, 等待宝箱面板结束
    private GameObject lastMission; //上一个通关的站点(已在玩家身后)
    private float missionLoopDis;   //站点循环一圈的长度

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 场景加载后、玩家生成前调用
    /// </summary>
    public void Init()
    {
        waveNum = 0;
        moveDistance = 0;
        curPlayerDis = 0;
        curEnemyLevel = startEnemyLevel;
        isRunning = false;
        isWaitNextWave = false;
        lastMission = null;
        Data.self.beEndLessBoss = false;

        // 站点 = 结束房间的生成器的祖父节点(与EnemyCreat传给SetMissionOver的相同), 沿z等距排列
        List<Transform> missions = new List<Transform>();
        float minZ = float.MaxValue, maxZ = float.MinValue;
        foreach (EnemyCreat ec in FindObjectsOfType<EnemyCreat>())
        {
            // Only spawners marked isEndAttackRoom that have a parent give a station, and each
            // station counts once however many such spawners it holds.
            Transform mission = ec.isEndAttackRoom && ec.transform.parent ? ec.transform.parent.parent : null;
            if (mission == null || missions.Contains(mission)) continue;
            missions.Add(mission);
            minZ = Mathf.Min(minZ, mission.position.z);
            maxZ = Mathf.Max(maxZ, mission.position.z);
        }
        // Evenly spaced stations span count-1 gaps, so one loop is that span times count over
        // count-1: stations at z 0, 100 and 200 give 300. With fewer than two stations it stays 0,
        // and nothing is ever moved.
        missionLoopDis = missions.Count > 1 ? (maxZ - minZ) * missions.Count / (missions.Count - 1) : 0;
    }

    /// <summary>
    /// 玩家入场动画结束: 开始计算距离, 显示第1站
    /// </summary>
    public void SetPlayerComeIn()
    {
        // Guard so a repeated come-in call does not restart the position calculation or the
        // first-wave tip.
        if (isRunning) return;
        isRunning = true;
        Player.self.StartEndlessModePosCalculation();
        GamePanel.self.taskShow.SetEndLessWaveStart(1);
    }

    /// <summary>
    /// 一站的怪物全部消灭(之后EnemyCreat调用showGameWin, 弹出宝箱面板)
    /// </summary>
    public void SetMissionOver(GameObject mission)
    {
        waveNum++;
        curEnemyLevel = startEnemyLevel + waveNum;
        // Max keeps the furthest reading, so the distance never shrinks.
        if (Player.self) moveDistance = Mathf.Max(moveDistance, Player.self.GetPlayerMoveDis());

        // 上一个通关的站点已在身后, 挪到最前方重新启用(EnemyCreat在无尽模式下OnEnable时重置)
        if (lastMission && lastMission != mission && missionLoopDis > 0)
        {
            lastMission.SetActive(false);
            lastMission.transform.position += Vector3.forward * missionLoopDis;
            lastMission.SetActive(true);
        }
        // The station just cleared stays put until the next one is cleared, so only stations
        // already behind the player are moved.
        lastMission = mission;
        isWaitNextWave = true;
    }

    void Update()
    {
        if (!isRunning || !Data.self.endlessMode) return;
        if (Player.self) moveDistance = Mathf.Max(moveDistance, Player.self.GetPlayerMoveDis());

        // 宝箱面板关闭(恢复操作)后: 清除boss站标记, 打开补给, 显示下一站
        if (isWaitNextWave && !Data.self.beBtnDisable && !PanelEndLessGetTreasure.bePanelActive())
        {
            // Clearing the flag first makes the supply panel and the next-wave tip appear once per
            // cleared station.
            isWaitNextWave = false;
            Data.self.beEndLessBoss = false;
            PanelSupply.OpenPanel();
            GamePanel.self.taskShow.SetEndLessWaveStart(waveNum + 1);
        }
    }
}
