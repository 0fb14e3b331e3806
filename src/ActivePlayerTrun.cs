/*
 * Two components. TurnRed shows a red warning for a set time: SetTurnRed activates it and either
 * tints the second material of each listed renderer red or shows the listed objects, and Update
 * counts down and calls SetTurnInit to undo it. ActivePlayerTrun runs a scripted turn when the
 * player enters its trigger. It shows the pigs, forces the player into Rushing, makes the player
 * kinematic and parents the camera to the player. It then moves the player along trunPath either
 * with a DOTween path (useTime) or frame by frame in LateUpdate. Comeplete hands control and the
 * camera back, and endTrun keeps the turn from running again.
 */
using UnityEngine;
using DG.Tweening;

public class TurnRed : MonoBehaviour
{
    //变色范围
    //false表示只有小猪变色
    public bool beRedMaterials = false;
    //针对小猪，查看指定的GAMEOBJECT
    public GameObject[] materialObj;
    public float ShowRedTime = 0f;
    //原始颜色
    Color initColor;
    float showTime = 0;
    /// <summary>
    /// In tint mode, only the first listed object's second material is read, and SetTurnInit
    /// restores every listed object to this one colour. In object mode the listed objects start
    /// hidden.
    /// </summary>
    void Awake()
    {
        if (beRedMaterials == false)
        {
            if (materialObj.Length > 0)
            {
                //只获得小猪自身颜色
                Material zishen = null;
                if (materialObj[0] && materialObj[0].GetComponent<Renderer>().materials.Length > 1)
                    zishen = materialObj[0].GetComponent<Renderer>().materials[1];
                if (zishen)
                    initColor = zishen.GetColor("_TintColor");
            }
        }
        else
        {
            for (int i = 0; i < materialObj.Length; i++)
            {
                materialObj[i].SetActive(false);
            }
        }
    }
    void Update()
    {
        // Counts down from the ShowRedTime that SetTurnRed set. Update only runs while the object
        // is active, so the highlight clears itself once, e.g. 0.5 s after SetTurnRed when
        // ShowRedTime is 0.5.
        if ((showTime -= Tool.deltaTime) <= 0)
        {
            gameObject.SetActive(false);
            SetTurnInit();
        }

    }
    //变红
    public void SetTurnRed()
    {
        showTime = ShowRedTime;
        gameObject.SetActive(true);
        if (!beRedMaterials)
        {
            for (int i = 0; i < materialObj.Length; i++)
            {
                if (materialObj[i])
                {
                    int t = materialObj[i].GetComponent<Renderer>().materials.Length;
                    // Renderers with fewer than two materials are skipped, because the tint lives
                    // on material index 1 (red at alpha 0.25).
                    if (t > 1)
                        materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor", new Color(1, 0, 0, 0.25f));
                }
            }
        }
        else
        {
            for (int i = 0; i < materialObj.Length; i++)
            {
                materialObj[i].SetActive(true);
            }
        }
    }
    public void SetTurnInit()
    {
        //归位
        if (!beRedMaterials)
        {
            for (int i = 0; i < materialObj.Length; i++)
            {
                if (materialObj[i])
                {
                    int t = materialObj[i].GetComponent<Renderer>().materials.Length;
                    if (t > 1)
                        materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor", initColor);
                }
            }
        }
        else
        {
            for (int i = 0; i < materialObj.Length; i++)
            {
                materialObj[i].SetActive(false);
            }
        }

        // Deactivating also stops Update, so no countdown runs until the next SetTurnRed.
        gameObject.SetActive(false);
    }
}

//激发玩家转弯
public class ActivePlayerTrun : MonoBehaviour
{
    //玩家转弯路径控制
    [CNName("玩家转弯路径")]
    public WalkPathControl trunPath;
    [CNName("摄像机转弯路径")]
    public WalkPathControl cameraTrunPath;

    [CNName("默认自身速度(越大转弯越快)")]
    public float selfSpeed = 0;
    //当前索引
    int curIndex = 0;

    //记录角度
    Vector3 recordRotate;

    [CNName("三只小猪触发器")]
    public ActivatePig pigTrigger;
    //记录是否从这个下跳触发
    bool isTriggered = false;
    //距离
    float distance;
    //是否转弯
    bool isTrun = false;

    //是否启动进入
    bool startTrun = false;
    //是否进入结束
    bool endTrun = false;

    [CNName("当前S门")]
    public Transform DoorS;

    [CNName("当前E门")]
    public Transform DoorE;

    [CNName("玩家转弯真实速度")]
    public float realSpeed;

    [CNName("是否使用时间")]
    public bool useTime = false;

    [CNName("重置的摄像机视野")]
    public float camerafieldOfView;
    float curRotateTime = 0;

    Tween tw;
    void Start()
    {
    }
    void LateUpdate()
    {
        // In time mode the tween's OnComplete ends the turn, so this per-frame path is skipped.
        if (useTime)
            return;
        // Once Comeplete has run, the trigger stays inert for good.
        if (endTrun)
            return;
        if (startTrun)
        {
            TrunPlayer();
        }
        else if (isTriggered && !startTrun)
        {
            // This is reached one frame after TrunPlayer passes the last waypoint and clears
            // startTrun.
            Comeplete();
        }
    }
    void OnTriggerEnter(Collider other)
    {

        // isTriggered is never reset, so only the first player entry starts the turn.
        if (other.gameObject.layer == Data.self.playerLayer && isTriggered == false)
        {
            //生成小猪
            if (pigTrigger != null)
            {
                for (int i = 0; i < pigTrigger.threePigList.Length; i++)
                {
                    pigTrigger.threePigList[i].gameObject.SetActive(true);
                }
            }

            //手机端弹幕关闭
            GamePanel.ClosePanel();
            isTriggered = true;
            //强制冲撞自动奔跑
            Player.self.SetState(Player.StateEnum.Rushing);
            //设置不被任何物理影响
            Player.self.thisRigidbody.isKinematic = true;
            //禁用相机自动转弯
            CameraMgr.self.enabled = false;
            //相机跟随玩家
            CameraMgr.self.myTF.SetParent(Player.self.myTF);
            if (useTime)
            {
                //使用时间方式
                UseTimeMove();
            }
            else
            {
                startTrun = true;
            }
            recordRotate = CameraMgr.self.myTF.eulerAngles;
        }
    }
    void TrunPlayer()
    {

        if (curIndex < trunPath.pointPath.Length)
        {
            Player.self.myTF.Translate(Vector3.forward * realSpeed * Tool.deltaTime);
            distance = Vector3.Distance(Player.self.myTF.position, trunPath.pointPath[curIndex]);
            // The arrival radius is ten frames of travel, e.g. realSpeed 5 and deltaTime 0.02 give
            // 1 unit, so it grows with speed.
            float nextPointSize = Tool.deltaTime * realSpeed * 10;
            // The player faces a point part-way to the waypoint, e.g. 5 × 0.02 = 0.1 of the way,
            // which turns the heading gradually rather than snapping.
            Vector3 mrot = Vector3.Lerp(Player.self.myTF.position, trunPath.pointPath[curIndex], realSpeed * Tool.deltaTime);
            WDebug.WLog("转向差值" + mrot);
            Player.self.myTF.LookAt(mrot);
            // A waypoint must first be seen outside the radius before it can count as reached.
            // This keeps curIndex from advancing several times while the player is still near the
            // previous point.
            if (!isTrun && distance > nextPointSize)
            {
                isTrun = true;
                if (Player.self.myTF.position.x < trunPath.pointPath[curIndex].x)
                {
                    curIndex = trunPath.GetChangeDirectionPoint(curIndex, realSpeed);
                }
            }

            if (isTrun && distance <= nextPointSize)
            {
                isTrun = false;
                curIndex++;
            }
        }
        else
        {
            startTrun = false;
        }
    }
    void UseTimeMove()
    {
        // SetSpeedBased makes selfSpeed a speed instead of a duration. With a linear ease the
        // player moves at a constant rate and looks slightly ahead along the path.
        tw = Player.self.myTF.DOPath(trunPath.pointPath, selfSpeed).SetLookAt(0.1f).SetSpeedBased().SetEase(Ease.Linear).OnComplete(delegate()
        {
            //完成
            Comeplete();
        }).OnWaypointChange(delegate(int pos)
        {
            for (int i = 0; i < trunPath.speedSplitPoint.Count; i++)
            {
                if (pos == trunPath.speedSplitPoint[i].splitIndex)
                {
                    WDebug.WLog(selfSpeed);
                    // This rescales the whole tween relative to selfSpeed, e.g. a split speed of 6
                    // with selfSpeed 3 gives timeScale 2.
                    tw.timeScale = trunPath.speedSplitPoint[i].splitSpeed / selfSpeed;
                }
            }
        });
    }
    /// <summary>
    /// Undoes everything OnTriggerEnter set up and snaps the player and camera back to fixed
    /// headings.
    /// </summary>
    void Comeplete()
    {
        WDebug.WLog("结束玩家转弯");
        //终止运动
        Player.self.myTF.DOKill();
        //设置冲撞结束
        Player.self.SetState(Player.StateEnum.RushEnd, true);
        //设置玩家转弯X完成
        Data.self.isPlayerTrunX = true;
        //恢复玩家的自由
        Player.self.thisRigidbody.isKinematic = false;

        //恢复相机
        CameraMgr.self.myTF.gameObject.SetActive(true);
        // The camera is unparented before CameraMgr is re-enabled, so it stops inheriting the
        // player's rotation.
        CameraMgr.self.myTF.SetParent(null);
        CameraMgr.self.enabled = true;
        if (CameraMgr.self.myTF.eulerAngles != new Vector3(0, 180, 0))
            CameraMgr.self.myTF.eulerAngles = new Vector3(0, 180, 0);

        //所有S门与E门
        CameraMgr.self.SetDoor(true, DoorS.position, DoorE.position);

        //手机端弹幕开启
        GamePanel.OpenPanel();
        //标记为结束
        endTrun = true;

        //恢复玩家方向
        if (Player.self.myTF.localEulerAngles != new Vector3(0, 270, 0))
            Player.self.myTF.localEulerAngles = new Vector3(0, 270, 0);

        //相机也恢复方向
        if (FollowC.self.myTF.localEulerAngles != new Vector3(0, 270, 0))
            FollowC.self.myTF.DOLocalRotate(new Vector3(0, 270, 0), 1.5f);
    }
}
