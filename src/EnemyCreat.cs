/*
 * Runs a room's wave-based enemy encounter: a trigger on the player starts a delayed sequence,
 * FixedUpdate counts WaitTime down and spawns one EnemyClass entry at a time from the object pool,
 * and a wave advances either after a fixed timer or once its spawned bionts or its special biont
 * are gone. A wave with BossEnemys runs a coroutine that spawns BossEnemys[0] and holds the wave
 * index until the boss count drops to zero, which then ends all waves. When spawning is over and
 * the Data counters reach zero, the room either wins the game, hands off to the endless-mode
 * manager, or just returns control. Doors and camera limits are switched on at the start and off
 * at the end, and their original states are restored from the values saved in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EnemyCreat : MonoBehaviour
{
    [Serializable]
    public class BossClass {
        [CNName("Boss预制体",false)]public GameObject Obj;
        [CNName("Boss路径",false)]public string monsterPath;//boss路径
        public Transform enemyCreatPosition;//Boss路口位置
        /// <summary>
        /// Values of zero or below are treated as 1 when the boss is placed in Freedom mode.
        /// </summary>
        [CNName("出现位置,按照屏幕的比例来，默认1",false)]public float multipleOfCamera=1;//出现位置
    }
    [Serializable]
    public class Wave
    {
        public EnemyClass[] Enemys;//这波中所含的怪
        /// <summary>
        /// Only BossEnemys[0] is read when the boss is spawned.
        /// </summary>
        public BossClass[] BossEnemys;//这波中所含的'boss怪',目前只支持一个出现
        /// <summary>
        /// Zero means the wave ends only once its enemies, or its special enemy, are dead; a
        /// positive value is a gap in seconds counted after the wave's last spawn.
        /// </summary>
        [CNName("生成下一波怪的时间",false)]public float CreatNextWaveTime=0;//生成下一波怪的时间
    }

    [CNName("是否需要小兵警告",false)]public bool isNeedLeaderWarn;
	public Transform[] DoorTFs;//门的脚本位置，
	[CNName("生成怪物类型",false)]public EnemyCreatType enemyCreateType;//生成怪物的类型
	/// <summary>
	/// Used only for the boss spawn height in Freedom mode.
	/// </summary>
	[KV.VisibilityWithEnum("enemyCreateType",true,(int)EnemyCreatType.Freedom)]public float enemyCreatHigh = 0;//生成的高度
    public float FirstEnemyCreatTm;//第一波生成怪的等待时间
    public Wave[] EnemyWaves;//波数
    /// <summary>
    /// Pushes the camera limits past the doors: subtracted from the first door's position and added
    /// to the second's.
    /// </summary>
    public Vector3 fixPos = new Vector3(0, 0, 10);
    /// <summary>
    /// Not set here; when true, each end of spawning adds one more to
    /// ChapterMgr.CurResucedEnemyWaveNum.
    /// </summary>
    [System.NonSerialized] public bool isHaveSceneEnemy = false;//本场景是否有怪物存在

    private Biont specialBiont;//包括特殊的个体
    private Biont deadCreatBiont;//死亡生成个体
    /// <summary>
    /// Set only for a wave's last entry when that wave has no timed gap; while it is alive WaitTime
    /// does not count down.
    /// </summary>
    private Biont LastBiontOfWave;//此波最后一个物种
    [CNName("是否当前怪物死光时游戏结束",false)]public bool isEndAttackRoom;//是否当前怪物死光时游戏结束
    private bool ishaveSpecialBiont = false;//是否有特殊的Biont
    private bool isSpawnOver = false;//怪物是否全部创建完毕
    private bool isModeStart = false;//玩法逻辑是否启动
    private bool isModeOver = false;//是否结尾了
    private bool isCreatBoss = false;//是否已经生成Boss
    private bool isCreatingBoss = false;//是否正在生成Boss
    private bool isDeadCreat = false;//是否死亡生成
    [CNName("生成时间",false)]public float WaitTime = 0;//正常生成时间
    private int CurWaveI = 0;//当前的波数
    private int CurBiontCreatI = 0;//当前的个体号数
    /// <summary>
    /// Wave index saved when a boss starts, so CreatEnemy can pin CurWaveI back to it while the
    /// boss exists.
    /// </summary>
    private int bossEnemyCreatLoopI = 0;//当前Boss号数
    private Vector3 creatPos;//生成的位置坐标
    private float nextWaveElapsed = 0;//当前波已等待的时间

    //非预制体参数
    public List<Biont> biontCreated = new List<Biont>();//生成生物的列表
    bool recordDoor0;//记录门的最原始状态
    bool recordDoor1;//记录门的最原始状态
    float recordWaitTime;//记录最原始的生成时间
    private bool isClosedDoor;//是否已经关闭了门
    /// <summary>
    /// Set once the list receives a biont during the last wave; it arms CheckToCloseDoor.
    /// </summary>
    private bool isCreated;//是否已经开始创怪物了

    private void Awake()
    {
        // Requires DoorTFs to hold at least two entries.
        recordDoor0 = DoorTFs[0].gameObject.activeSelf;//记录门的最原始状态
        recordDoor1 = DoorTFs[1].gameObject.activeSelf;//记录门的最原始状态
        recordWaitTime = WaitTime;
    }

    private void OnEnable()
    {
        // Spawn progress is always reset, but isModeStart, isModeOver and isSpawnOver are reset
        // only in endless mode, so outside it a finished room stays finished when re-enabled.
        ishaveSpecialBiont = false; CurWaveI = 0; CurBiontCreatI = 0;
        isDeadCreat = false;
        nextWaveElapsed = 0;
        WaitTime = recordWaitTime;
        LastBiontOfWave = null;
        biontCreated = new List<Biont>();
        isClosedDoor = false;
        isCreated = false;
        if (Data.self && Data.self.endlessMode)//无尽模式
        {
            isModeStart = false;
            isModeOver = false;
            isSpawnOver = false;
        }

        DoorTFs[0].gameObject.SetActive(recordDoor0);
        DoorTFs[1].gameObject.SetActive(recordDoor1);
    }

    private void FixedUpdate()
    {
        // Spawning pauses while 20 or more enemies are counted as alive.
        if (!isModeStart || isModeOver || Data.self.isGameOver || Data.self.isGameWin||Data.self.curAttakEnemyNum>= 20) return;
        CheckToCloseDoor();
        if (!isSpawnOver)
        {
            // isCreatingBoss is set when the boss coroutine starts and isCreatBoss after the boss
            // spawns, so this only fires once the boss exists and then dies; jumping CurWaveI to
            // the end skips any later waves.
            if (isCreatingBoss && isCreatBoss)
            {
                if (Data.self.curAttackBossNum <= 0)
                {
                    isCreatBoss = false;
                    isCreatingBoss = false;
                    CurWaveI = EnemyWaves.Length;
                }
            }
            createEnemyWithWaves();
            if (!Data.self.isAttackMode) Data.self.isAttackMode = true;
        }
        else
        {
            if (Data.self.curAttackBossNum <= 0 && Data.self.curAttakEnemyNum <= 0)//怪物杀光了
            {
                // Victory is held back while the player is in any skill state.
                if (Player.self.curStateType == Player.StateEnum.Skill || Player.self.curStateType == Player.StateEnum.SkillPre || Player.self.curStateType == Player.StateEnum.SkillEnd) return;
                if (isEndAttackRoom && !Data.self.endlessMode)
                {
                    Data.self.isGameWin = true;
                    if (!Data.self.isDirectStart) GamePanel.self.showGameWin(); else Debug.Log("胜利了");
                    StartSetPlayerCanControl();
                }
                else if(isEndAttackRoom&&Data.self.endlessMode)
                {
                    // The grandparent object is passed as the finished mission, and the room
                    // resets its spawn state and restores its doors so it can be run again.
                    EndLessModeMgr.Instance.SetMissionOver(transform.parent.parent.gameObject);
                    isModeStart = false;
                    isSpawnOver = false;
                    isModeOver = true;

                    ishaveSpecialBiont = false;
                    CurWaveI = 0;
                    CurBiontCreatI = 0;
                    isDeadCreat = false;
                    
                    DoorTFs[0].gameObject.SetActive(recordDoor0);
                    DoorTFs[1].gameObject.SetActive(recordDoor1);
                    GamePanel.self.showGameWin();

                    StartSetPlayerCanControl();
                    CameraMgr.self.SetCameraMove(true, 0, 0, 0, 0.5f);
                }
                else if ((ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType != ChapterTargetType.Limit_Time) && !isEndAttackRoom)
                {
                    StartSetPlayerCanControl();
                    isModeOver = true;
                }
            }
        }
    }

    /// <summary>
    /// 怪物创建方法
    /// </summary>
    void createEnemyWithWaves()
    {
        // A countdown that lands below zero still spawns only one entry per tick, because
        // CreatEnemy resets WaitTime afterwards.
        if (LastBiontOfWave == null || LastBiontOfWave.isDead) WaitTime -= Tool.deltaTime;
        if (isDeadCreat)//死生成
        {
            // A dead-spawn entry blocks further spawns until it dies or is cleared; WaitTime was
            // set to 0 for it, so the next entry spawns on the same tick the block ends.
            if (deadCreatBiont == null || deadCreatBiont.isDead)//死生成怪等待结束
            {
                isDeadCreat = false;
                deadCreatBiont = null;
            }
        }
        if (WaitTime <= 0 && !isDeadCreat)//等待创建Enemy
        {
            CreatEnemy();
        }
    }

    /// <summary>
    /// Does one step per call: starts a boss, spawns the next entry, or checks whether the wave may
    /// advance; once CurWaveI passes the last wave it only waits for both counters to reach zero
    /// before setting isSpawnOver.
    /// </summary>
    void CreatEnemy()
    {
        if (CurWaveI < EnemyWaves.Length)
        {
            //创建boss
            if (EnemyWaves[CurWaveI].BossEnemys.Length > 0 && !isCreatingBoss)
            {
                StartCoroutine(StartSetBoss(EnemyWaves[CurWaveI].BossEnemys));
                bossEnemyCreatLoopI = CurWaveI;
            }
            //创建怪物
            else if (CurBiontCreatI < EnemyWaves[CurWaveI].Enemys.Length)
            {
                //获取生成怪物的位置信息
                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isNeedWalkIn)//需要行走进入
                {
                    creatPos = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].walkCon.creatPosition.position;
                }
                else
                {
                    if (enemyCreateType == EnemyCreatType.Freedom)
                    {
                        // Freedom mode offsets along z from this object; for example a z area of
                        // 20 and CreatPositionOfView of 1.5 gives z + 30.
                        creatPos = transform.position + new Vector3(0, 0, CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);
                    }
                    else
                    {
                        // Normal mode places the entry beyond the left or right camera corner by
                        // the same scaled distance.
                        if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].IsLeft)
                        {
                            creatPos = new Vector3(transform.position.x, transform.position.y, CameraMgr.self.getCornersPos()[0].z - CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);
                        }
                        else
                        {
                            creatPos = new Vector3(transform.position.x, transform.position.y, CameraMgr.self.getCornersPos()[1].z + CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);
                        }
                    }
                }
                //创建生命
                GameObject obj = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].Obj;
                Biont spawnEnemy = Data.self.objectPool.SetSpawn(obj, creatPos, obj.transform.rotation).GetComponent<Biont>();
                spawnEnemy.InitParent(this);

                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isSpecialEnemy)//需要等待特殊生物的击杀
                {
                    specialBiont = spawnEnemy;
                    ishaveSpecialBiont = true;
                }

                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isDeadCreat)
                {
                    WaitTime = 0;
                    isDeadCreat = true;
                    deadCreatBiont = spawnEnemy;
                }
                else
                {
                    // The extra tick offsets the decrement applied on the next call, so NextTime 1
                    // with a delta of 0.02 becomes 1.02 and reaches 1.0 after one tick.
                    WaitTime = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].NextTime + Tool.deltaTime;
                    isDeadCreat = false;
                }
                if (spawnEnemy != null && spawnEnemy.GetComponent<Enemy>())
                {
                    EnemyClass item = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI];
                    spawnEnemy.GetComponent<Enemy>().SpawnInit(false, IdleType.Idle0, GetMonsterAniByName(item), item.isNeedWalkIn, item.walkCon, GetAttackTypeByName(item), item.attackDistance, item.setHpCount);
                }
                CurBiontCreatI++;
                // Only the last entry of a zero-gap wave is remembered, which stalls the countdown
                // until it dies.
                if (CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length && EnemyWaves[CurWaveI].CreatNextWaveTime == 0) LastBiontOfWave = spawnEnemy;
            }
            else
            {
                if (EnemyWaves[CurWaveI].CreatNextWaveTime == 0)
                {
                    if (ishaveSpecialBiont)
                    {
                        if (specialBiont.isDead)//特殊怪物死亡
                        {
                            specialBiont = null;
                            CreatNextWaveEnemy();//生成下一波怪
                        }
                    }
                    else//等待此次怪物消灭完毕
                    {
                        if (biontCreated.Count <= 0)
                        {
                            CreatNextWaveEnemy();//生成下一波怪
                        }
                    }
                }
                else
                {
                    // The countdown uses a runtime timer, so the serialized wave gap stays as set.
                    nextWaveElapsed += Time.deltaTime;
                    if (nextWaveElapsed >= EnemyWaves[CurWaveI].CreatNextWaveTime)
                    {
                        nextWaveElapsed = 0;
                        CreatNextWaveEnemy();//生成下一波怪
                    }
                }

                if (isCreatingBoss)
                {
                    // Undoes any wave advance made above while the boss coroutine is active,
                    // keeping the boss wave current.
                    CurWaveI = bossEnemyCreatLoopI;
                }
            }
        }
        else
        {
            if (Data.self.curAttakEnemyNum <= 0 && Data.self.curAttackBossNum <= 0)
            {
                isSpawnOver = true;
                // The end of spawning counts as one more wave when the scene has enemies.
                if (isHaveSceneEnemy)
                {
                    ChapterMgr.self.CurResucedEnemyWaveNum += 1;
                }
            }
        }
    }
    /// <summary>
    /// Also advances the chapter wave counter, and the UI shows it only if another wave exists.
    /// </summary>
    void CreatNextWaveEnemy()
    {
        CurWaveI++;
        CurBiontCreatI = 0;
        ishaveSpecialBiont = false;
        ChapterMgr.self.CurResucedEnemyWaveNum += 1;
        if (CurWaveI < EnemyWaves.Length)
        {
            ShowEnemyWaves();
        }
    }
    /// <summary>
    /// Returns 0 for every enemy except 普通士兵, whose walk value is cast to int; GetAttackTypeByName
    /// follows the same rule for attacks.
    /// </summary>
    int GetMonsterAniByName(EnemyClass property)
    {
        int j = 0;
        if (property.enemyName == MonsterAni.EnemyName.普通士兵)
        {
            j = (int)property.putongshibingWalk;
        }
        return j;
    }

    int GetAttackTypeByName(EnemyClass property)
    {
        int v = 0;
        if (property.enemyName == MonsterAni.EnemyName.普通士兵)
        {
            v = (int)property.putongshibingAttack;
        }
        return v;
    }

    /// <summary>
    /// 创建Boss
    /// </summary>
    IEnumerator StartSetBoss(BossClass[] BossEnemys)
    {
        WDebug.WLog("玩家失控_生成Boss");
        Player.self.IsDisControl = true;
        if (FollowC.self) FollowC.self.IsStandBy = true;
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.SetShowBossCome();
            SoundEffectMgr.self.SetPlayBgAC(UiMgr.self.BossBgAudio);
        }
        isCreatingBoss = true;
        yield return new WaitForSeconds(2.5f);
        Data.self.beEndLessBoss = true;
        if (enemyCreateType == EnemyCreatType.Freedom)
        {
            float disToCamera = 0;
            if (!Data.self.isPlayerTrunX)
            {
                // Example: a z area of 20 with multipleOfCamera 0 puts the boss 20 ahead of the
                // player on z; when the player is turned along x, the x camera distance is used
                // with a negative sign.
                disToCamera = CameraMgr.self.TheCameraZArea * (BossEnemys[0].multipleOfCamera > 0 ? BossEnemys[0].multipleOfCamera : 1);
                creatPos = Player.self.myTF.position + new Vector3(0, enemyCreatHigh, disToCamera);
            }
            else
            {
                disToCamera = -CameraMgr.self.GetGameraPosDis(CameraPos.X) * (BossEnemys[0].multipleOfCamera > 0 ? BossEnemys[0].multipleOfCamera : 1);
                creatPos = Player.self.myTF.position + new Vector3(disToCamera, enemyCreatHigh, 0);
            }
        }
        else
        {
            // Non-Freedom modes require enemyCreatPosition to be assigned.
            creatPos = BossEnemys[0].enemyCreatPosition.position;
        }

        GameObject bossObj = BossEnemys[0].Obj;
        Biont boss = Data.self.objectPool.SetSpawn(bossObj, creatPos, !Data.self.isPlayerTrunX ? Quaternion.identity : Quaternion.Euler(new Vector3(0, 90, 0)), null, false).GetComponent<Biont>();
        boss.InitParent(this);
        boss.gameObject.SetActive(true);
        if (boss.GetComponent<Enemy>())
        {
            boss.GetComponent<Enemy>().SpawnInit(false, IdleType.Idle0);
        }
        BossFly flyCom = boss.GetComponent<BossFly>();
        if (flyCom)
        {
            flyCom.SetBossFlyInSky(false);
        }
        // Only bosses with a Boss0_1 component raise the boss count, and FixedUpdate ends the boss
        // wave when that count reaches zero.
        if (boss.GetComponent<Boss0_1>() != null) Data.self.curAttackBossNum++;
        isCreatBoss = true;
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            DoorTFs[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the camera only when the game is not won and the mode is Normal, then hides every door
    /// and passes true with zero positions to CameraMgr.SetDoor.
    /// </summary>
    void StartSetPlayerCanControl()
    {
        if (!Data.self.isGameWin&&enemyCreateType == EnemyCreatType.Normal)
        {
            CameraMgr.self.SetCameraMove(true, 0, 0, 0, 0.5f);
        }
        Player.self.SetRotation(true);
        Data.self.isAttackMode = false;//直接退出战斗模式

        for (int i = 0; i < DoorTFs.Length; i++)
        {
            DoorTFs[i].gameObject.SetActive(false);
        }
        CameraMgr.self.SetDoor(true, Vector3.zero, Vector3.zero);
    }

    private void OnTriggerEnter(Collider other)//碰触到进入门触发
    {
        // Ignored once the sequence has started; isModeStart is set only after the
        // FirstEnemyCreatTm delay.
        if (isModeStart) return;

        if (other.gameObject.layer == Data.self.playerLayer && other.gameObject.GetComponent<Player>() != null)
        {
            if (isNeedLeaderWarn)
            {
                Data.self.beBtnDisable = true;
                // With a warning, buttons stay disabled until the warning's callback starts the
                // spawn.
                GamePanel.self.SoldierLeaderWarn(() =>
                {
                    TriggerSpawnEnemy();
                    Data.self.beBtnDisable = false;
                });
            }
            else
            {
                TriggerSpawnEnemy();
            }
            
        }
    }
    void TriggerSpawnEnemy()
    {
        StartSpawnEnemy();

        Data.self.isAttackMode = true;

        ChapterMgr.self.CurEnemyCreatType = enemyCreateType;
    }

    void StartSpawnEnemy()
    {
        // This callback sets isModeStart, so FixedUpdate does nothing until FirstEnemyCreatTm has
        // passed; it also sets the chapter wave counter to the first wave (CurWaveI + 1).
        Tool.SetCoroutine(this, () =>
        {
            ChapterMgr.self.CurResucedEnemyWaveNum = CurWaveI + 1;
            ShowEnemyWaves();
            isModeStart = true;
        }, FirstEnemyCreatTm);
        if (enemyCreateType == EnemyCreatType.Normal)
        {
            // Normal mode limits the camera to the span between the two doors, widened by fixPos.
            CameraMgr.self.SetDoor(Player.self.isOnPlane, DoorTFs[0].position - fixPos, DoorTFs[1].position + fixPos);
            CameraMgr.self.SetCameraMove(false, CameraMgr.self.Orideepth, CameraMgr.self.Oriheigh, CameraMgr.self.Oriwide, 0.5f);
        }
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            DoorTFs[i].gameObject.SetActive(true);
        }
    }

    void ShowEnemyWaves()
    {
        // Wave numbers are shown only in endless Normal rooms, or in Resuce_Animal_Mode chapters
        // against that chapter's wave total.
        if (Data.self.isDirectStart) return;
        if (Data.self.endlessMode)
        {
            if (enemyCreateType == EnemyCreatType.Normal)
            {
                GamePanel.self.showAnimalWavesNear(ChapterMgr.self.CurResucedEnemyWaveNum, EnemyWaves.Length);//显示节目波数
            }
        }
        else
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.Resuce_Animal_Mode)
            {
                GamePanel.self.showAnimalWavesNear(ChapterMgr.self.CurResucedEnemyWaveNum, ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].resuceAnimalModeNums);//显示节目波数
            }
        }

    }
    /// <summary>
    /// Duplicates are ignored; when there are no waves or the current wave is the last, the first
    /// add sets isCreated.
    /// </summary>
    public void AddBiontCreated(Biont biont)
    {
        if (biontCreated.Contains(biont)) return;

        if (EnemyWaves.Length <= 0 || CurWaveI == EnemyWaves.Length - 1)
        {
            if (!isCreated) isCreated = true;//开始记录
        }
        biontCreated.Add(biont);
    }

    public void RemoveBiontCreated(Biont biont)
    {
        if (!biontCreated.Contains(biont)) return;
        biontCreated.Remove(biont);
    }

    /// <summary>
    /// Fires at most once per enable: on the last wave, after something was spawned and the list
    /// has emptied, every door is hidden.
    /// </summary>
    void CheckToCloseDoor()
    {
        if (!(isCreated && !isClosedDoor)) return;

        if (!(EnemyWaves.Length <= 0 || CurWaveI >= EnemyWaves.Length - 1)) return;
        if (!(biontCreated.Count <= 0)) return;
        
        isClosedDoor = true;
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            DoorTFs[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Moves each walk path of the current wave to its entry's creatPosition; CurWaveI must be a
    /// valid wave index.
    /// </summary>
    public void AdapateWalkPathPosition()
    {
        var enemyClasses = EnemyWaves[CurWaveI].Enemys;
        for (int i = 0; i < enemyClasses.Length; i++)
        {
            if (enemyClasses[i].walkCon.walkPath != null)
            {
                enemyClasses[i].walkCon.walkPath.transform.position = enemyClasses[i].walkCon.creatPosition.position;
            }
        }
    }
}
