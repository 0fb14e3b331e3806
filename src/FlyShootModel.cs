/*
 * Drives the flying-shoot stage. SetFlyModel steps it through start, idle, run and end, enabling
 * panels, the enemy wave and flight control on FollowC.self along the way. OnEnable resets the
 * stage, hides its cameras and measures the camera's visible area at the target's depth, and
 * SetChangeFlyBackGround later swaps from the ground camera to this one. Update opens the escape
 * dialog once the intro animation ends, and it ends a timed acceleration. SetAccelerateMode pushes
 * one speed value to the background, sky enemies, attractors, registered coin spawners and the
 * wave spawner, so they all speed up or return together.
 */
using System.Collections.Generic;
using UnityEngine;
using UTools;
using DG.Tweening;

public class FlyShootModel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and OnEnable and cleared in OnDisable, so other scripts see null once this
    /// object is disabled.
    /// </summary>
    public static FlyShootModel self;

    public FlyModelState curFlyModelState;
    public Transform targetPos;
    //跟随目标
    public GameObject flyEnemyWave;
    public Camera thisCamera;
    [System.NonSerialized]
    public float cameraLimitY;//摄像机y方向的最大碰撞界限
    [System.NonSerialized]
    public float cameraLimitZ;//摄像机z方向的最大碰撞界限
    [System.NonSerialized]
    public float cameraYArea;
    [System.NonSerialized]
    public float cameraZArea;
    [System.NonSerialized]
    public bool BeInFlyShootModelOver = false;//是否在飞行射击模式下并且过场播放结束了
    [System.NonSerialized]
    public float cameraDeepth;//摄像机与目标点的X轴距离
    public GameObject brackGround;
    /// <summary>
    /// Cached once in Awake from brackGround's children, so components added later are not reached
    /// by SetAccelerateMode.
    /// </summary>
    private ChangeMaterialOffest[] backGroundOffset;
    /// <summary>
    /// Recreated empty on every enable, so spawners registered in an earlier session must register
    /// again.
    /// </summary>
    private List<CoinSpawn> coinSpawns;
    public float offsetAdd;//天空背景加速移动倍速
    public float pathSpeedAdd;//路线加速倍速
    public float spawnWaveAdd;//敌人生成加速倍速

    //加速相关
    [System.NonSerialized]
    public bool isAccelerate;//是否进入加速状态
    private float endAccelerateTm;//加速结束的时间
    public GameObject accelerateEffect;//加速特效

    //进度
    [System.NonSerialized]
    public int showDis;
    public GameObject flyCloud;//云朵

    public GameObject BrackGroundCamera;

    public GameObject TeachCamera;

    private void Awake()
    {
        self = this;

        if (BrackGroundCamera == null)
        {
            // Falls back to a child named exactly BrackGroundCamera when the field is not set in
            // the inspector.
            BrackGroundCamera = transform.Find("BrackGroundCamera").gameObject;
        }

        backGroundOffset = brackGround.GetComponentsInChildren<ChangeMaterialOffest>();
    }
    //初始化
    private void OnEnable()
    {
        self = this;
        SetCameraArea();
        thisCamera.gameObject.SetActive(false);
        BrackGroundCamera.SetActive(false);
        flyEnemyWave.SetActive(false);
        BeInFlyShootModelOver = false;
        flyCloud.SetActive(false);

        // cameraDeepth keeps its sign (camera x minus target x), while SetCameraArea uses the
        // absolute distance.
        cameraDeepth = thisCamera.transform.position.x - targetPos.position.x;

        if (TeachCamera)
        {
            TeachCamera.SetActive(false);
        }

        isAccelerate = false;
        coinSpawns = new List<CoinSpawn>();//初始化硬币管理对象
    }
    //退出飞行射击模式
    private void OnDisable()
    {
        if (Data.self)
        {
            Data.self.beFlyModel = false;
        }

        self = null;
    }
    //循环方法
    private void Update()
    {
        //非飞行配置无需运算
        if (Data.self.beFlyModel==false)
        {
            // Everything below runs only while Data.self.beFlyModel is set. SetFlyStart sets it
            // and OnDisable clears it.
            return;
        }
        
        //在飞行状态下并且过场播放结束了
        if (BeInFlyShootModelOver==false && FollowC.self.BeInFlyModelAni && FollowC.self.beChangeFlyAniOver && FollowC.self.isNoBossFly == false)
        {
            BeInFlyShootModelOver = true;
            PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_LJEscape);
        }

        //如果处于加速状态并且结束加速状态
        if (isAccelerate)
        {
            //加速结束
            if (Tool.time >= endAccelerateTm)
            {
                // endAccelerateTm is the absolute start time plus accelerateTm. With accelerateTm
                // 5 set at Tool.time 10, this runs on the first frame where Tool.time reaches 15.
                SetAccelerateMode(false, 0);
                Debug.Log("加速结束了");
            }
        }
    }
    //设置飞行射击模式下的状态
    //@state:飞行射击模式下的状态
    public void SetFlyModel(FlyModelState state)
    {
        curFlyModelState = state;

        switch (curFlyModelState)
        {
            case FlyModelState.Fly_Start:
                SetFlyStart();
                break;
            case FlyModelState.Fly_Idle:
                //如果不是直接进入关卡
                if (Data.self.isDirectStart==false)
                {
                    GamePanel.self.flyShootPanel.SetActive(true);
                    //开关枪按钮
                    GamePanel.self.playerSkillBtn[2].gameObject.SetActive(false);
                }
                break;
            case FlyModelState.Fly_Run:
                SetFlyRun();
                // In direct-start mode the flight panel and the skill button are left as they are.
                flyCloud.SetActive(true);
                break;
            case FlyModelState.Fly_End:
                break;
            default:
                break;
        }
    }
    //飞行开始
    void SetFlyStart()
    {
        Data.self.beFlyModel = true;

        //如果当前不在直接进入关卡的模式下
        if (Data.self.isDirectStart==false)
        {
            GamePanel.self.flyShootPanel.gameObject.SetActive(false);
            GamePanel.self.nomalPanel.gameObject.SetActive(false);
        }
        
        //跳转状态:不是Boss飞行状态
        if (FollowC.self.isNoBossFly) 
        {
            // isNoBossFly chooses the route: non-boss flights go straight to the ToSky state, and
            // boss flights go through FollowC.SetFlyModel.
            FollowC.self.SetState(FollowC.StateEnum.ToSky);
        }
        //Boss飞行状态
        else
        {
            FollowC.self.SetFlyModel();
        }
    }
    //飞行运行
    void SetFlyRun()
    {
        if (flyEnemyWave.activeSelf==false)
        {
            flyEnemyWave.SetActive(true);
        }
        FollowC.self.SetFlyControl(true);
        Data.self.beBtnDisable = false;
    }
    //改变飞行射击的背景
    public void SetChangeFlyBackGround()
    {
        thisCamera.gameObject.SetActive(true);//打开飞行的摄像机
        CameraMgr.self.thisCamera.gameObject.SetActive(false);//关闭陆地上的摄像机
        brackGround.SetActive(true);//打开飞行背景

        // The ground player object is hidden while the flight camera and background take over, and
        // the sky music starts.
        Player.self.gameObject.SetActive(false);

        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.m_BG_Sky);
    }
    //设置摄像机移动范围
    private void SetCameraArea()
    {
        // Corners come from Tool.GetCorners at the camera-to-target distance on x. Corner 2 gives
        // the y and z limits. The y span is corner 0 minus corner 2, and the z span is corner 1
        // minus corner 0.
        Vector3[] pos = Tool.GetCorners(thisCamera, Mathf.Abs(targetPos.position.x - thisCamera.transform.position.x));
        cameraLimitY = pos[2].y;
        cameraLimitZ = pos[2].z;
        cameraYArea = pos[0].y - pos[2].y;
        cameraZArea = pos[1].z - pos[0].z;
    }
    //将硬币管理对象添加到集合中
    public void AddToCoinSpawn(CoinSpawn coinSpawn)
    {
        // Duplicates are ignored, so a spawner is updated only once per SetAccelerateMode call.
        if (coinSpawns.Contains(coinSpawn))
        {
            return;
        }
        coinSpawns.Add(coinSpawn);
    }
    //将硬币管理对象移除集合
    public void RemoveFromCoinSpawn(CoinSpawn coinSpawn)
    {
        if (coinSpawns.Contains(coinSpawn)==false)
        {
            return;
        }
        coinSpawns.Remove(coinSpawn);
    }
    //设置飞行射击模式的加速模式
    /// <param name="isAccelerate">是否加速</param>
    /// <param name="accelerateTm">加速预留时间,就是加速开始后延时等待的时间</param>
    public void SetAccelerateMode(bool isAccelerate, float accelerateTm)
    {
        //如果加速状态赋值相同
        if (this.isAccelerate && isAccelerate)
        {
            // A second start request while already accelerating returns here, so it does not
            // extend endAccelerateTm. A stop request always runs, even when acceleration is
            // already off.
            return;
        }
        this.isAccelerate = isAccelerate;
        
        float backgroundSpeend = offsetAdd;//背景移动速度增加值
        float pathSpeend = pathSpeedAdd;//路线移动速度增加值
        float enemySpawnSpeed = spawnWaveAdd;//敌人生成速度增加值

        //根据值改变表现形式

        //如果加速为false
        if (isAccelerate==false)
        {
            // -1 replaces the configured boost values for every receiver when acceleration ends.
            backgroundSpeend = -1;
            pathSpeend = -1;
            enemySpawnSpeed = -1;

            //如果当前状态机是加速状态
            if (FollowC.self.curStateType == FollowC.StateEnum.Accelerate)
            {
                // The player is restored only if FollowC has already reached the Accelerate state.
                // If it is still in AccelerateReady, the shooting, effect and state changes here
                // are skipped, though the speeds below are still reset.
                FollowC.self.SetCanShoot(true);
                Data.self.beBtnDisable = false;

                //关掉特效
                if (FollowC.self.accelerateEffect)
                {
                    FollowC.self.accelerateEffect.SetActive(false);
                }

                //切换小蜜蜂状态
                if (FollowC.self.bear)
                {
                    FollowC.self.bear.SetStateType(PlaneBear.StateType.Pose);
                }
                //切换状态
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Attack);
                //设置无敌状态
                FollowC.self.BeInvincible = true;
                //关闭加速特效
                if (accelerateEffect)
                {
                    accelerateEffect.SetActive(false);
                }
                //恢复缩放
                if (FollowC.self.MyHPTF)
                {
                    FollowC.self.MyHPTF.transform.localScale = Vector3.one;
                }

                // The invincibility set above is cleared by this callback, passed to
                // Tool.SetCoroutine with a delay of 2.
                Tool.SetCoroutine(this, () =>
                {
                    FollowC.self.BeInvincible = false;
                }, 2);
                

            }
        }
        else
        {
            //当前加速结束时间
            endAccelerateTm = accelerateTm+ Tool.time;
            //当前禁止射击
            FollowC.self.SetCanShoot(false);
            
            Data.self.beBtnDisable = true;

            //设置加速准备状态
            FollowC.self.SetState(FollowC.StateEnum.AccelerateReady);
        }

        //背景滚动
        for (int i = 0; i < backGroundOffset.Length; i++)
        {
            backGroundOffset[i].SetDoubleSpeed(backgroundSpeend);
        }

        //敌机位置变化
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            Data.self.curSkyEnemyBionts[i].SetDoubleSpeed(pathSpeend);
        }

        //设置冰墩墩的磁场
        for (int i = 0; i < Data.self.attracts.Count; i++)
        {
            Data.self.attracts[i].SetDouble(pathSpeend);
        }

        //硬币掉落增速
        for (int i = 0; i < coinSpawns.Count; i++)
        {
            coinSpawns[i].SetDoubleSpeed(pathSpeend);
        }

        //敌人生成
        flyEnemyWave.GetComponent<FlyEnemyWave>().SetDoubleSpeed(enemySpawnSpeed);
    }
}
