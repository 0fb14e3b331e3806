/*
 * Second follow camera using the same z-axis door-locking follow as CameraMgr, kept across scene
 * loads as a single instance. It has no x-axis branch, no endless-mode or win checks, and no
 * player-control handling. SetPlayerPos moves an object to the spot where normal following would
 * keep it relative to the camera.
 */
using DG.Tweening;  
using UnityEngine;

//摄像机跟随
public class UICamera : MonoBehaviour
{
    public static UICamera self;                    //引用本脚本的标签
    [System.NonSerialized] public Camera thisCamera;  //仅引用本身
    [System.NonSerialized] public Transform myTF;     //仅引用本身
    public Transform doorS;                  //两门门头的位置（定死位置）
    public Transform doorE;                  //两门门尾的位置（定死位置）
    public Transform ShakeScreenCamera;         //屏幕震动时的摄像机特效
    public Transform SkillCamera;               //放技能时的动态镜头拉近
    private Vector3 CurDoorSPos;                //当前正在使用门的门头位置
    private Vector3 CurDoorEPos;
    public Transform lookTarget;    	         //摄像机视野注视位置
    [System.NonSerialized] public Vector3 lastPositonV3; //引用用的不修改
    [System.NonSerialized] public Vector3 curMoveV3;     //每帧摄像机跟随的时候所跟随的距离差
    /// <summary>
    /// Z and Y extents of the view slice, filled on the first player lookup and after each
    /// SetCameraMove tween.
    /// </summary>
    [System.NonSerialized] public float TheCameraZArea;  //摄影机关照区域Z轴
    [System.NonSerialized] public float TheCameraYArea;  //摄影机关照区域Y轴
    public float Oriheigh;           //摄影机移动的时候与所看注视位置的高度差
    public float Oriwide;           //摄影机移动的时候与所看注视位置的长度差
    public float Orideepth;                 //摄影机移动的时候与所看注视位置的深度差
    float savedeepth;        //同上
    float savewide;		    //同上
    float saveHeigh;        //同上
    /// <summary>
    /// Working z offset: savewide while following, the frozen gap while locked.
    /// </summary>
    float tempWide;		    //同上
    [System.NonSerialized] public bool isCanMove;         //是否能进行跟随
    bool isFindTarget;      //是否找到玩家
    bool isLockScene;		//是否锁住位置
    public float cameraDampSpeed = 10;                        //镜头跟随的光滑度

    //下门屏幕左边限制区间和屏幕右边的限制区间
    [System.NonSerialized] public float[] AreaLeftPos = new float[2];

    [System.Serializable]
    public class romArea
    {
        public Transform start;
        public Transform end;
    }

    void Awake()
    {
        // A newer instance destroys the older one's GameObject, so the latest camera to wake
        // becomes self.
        if (null != self && self != this) Destroy(self.gameObject);
        self = this;
        myTF = transform;
        thisCamera = GetComponent<Camera>();
        isCanMove = true;
        // Survives scene loads together with its door positions and offsets.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Unlike CameraMgr, Start does not call SetDoor, so both doors stay at the zero vector until
    /// something does. Until then no target z can be both above and below 0, so door locking stays
    /// off.
    /// </summary>
    void Start()
    {
        savewide = Oriwide;
        savedeepth = Orideepth;
        saveHeigh = Oriheigh;
        tempWide = savewide;
        lastPositonV3 = myTF.position;
    }

    void Update()
    {
        // Measures the move made since the last Update; zero while locked.
        curMoveV3 = myTF.position - lastPositonV3;//获取摄像机每帧跟随所对应的移动参数
        if (isLockScene)
            curMoveV3 = Vector3.zero; //是否允许滚动
        lastPositonV3 = myTF.position;
    }

    void LateUpdate()
    {
        //找到玩家
        if (null == lookTarget)
        {
            // One-shot player lookup, as in CameraMgr: once the player is found, a null lookTarget
            // stops following.
            if (isFindTarget || null == Player.self) return;
            isFindTarget = true;
            lookTarget = Player.self.myTF;
            SetMoveToLookTarget();
            TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
            TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
        }
        // Following also stops while a SetCameraMove tween runs.
        if (!isCanMove) return;
        
        // Door locking works as in CameraMgr: a lock freezes the camera-to-player z gap at a door
        // and is released once the gap gets back to savewide.
        if (lookTarget.position.z > CurDoorSPos.z)
        if (lookTarget.position.z < CurDoorEPos.z)
        {
            if (CurDoorSPos.z - GetCorners(savedeepth)[0].z >= 0)//Dist视角距左门头超过0
            {//屏幕走的距离等于 镜头距玩家Z轴的位置差 （和玩家X轴无关）
                tempWide = myTF.position.z - Player.self.myTF.position.z;
                isLockScene = true;
                if (myTF.position.z - lookTarget.position.z <= savewide) { tempWide = savewide; isLockScene = false; }
            }
            // The end door uses a one-unit margin; the start door has none.
            if (CurDoorEPos.z - GetCorners(savedeepth)[1].z <= 1)//Dist视角距右门头超过1
            {//屏幕走的距离等于 镜头距玩家Z轴的位置差 （和玩家X轴无关）
                tempWide = myTF.position.z - Player.self.myTF.position.z;
                isLockScene = true;
                if (myTF.position.z - lookTarget.position.z >= savewide) { tempWide = savewide; isLockScene = false; }
            }
        }
        // Unlike CameraMgr there is no won-game check; only the lock stops the lerp.
        if (!isLockScene) myTF.position = Vector3.Lerp(myTF.position, new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), cameraDampSpeed*Tool.deltaTime);
    }

    //摄像机直接移动到注视位置
    void SetMoveToLookTarget()
    {
        // Snaps to the follow offset on the first frame the player is found.
        myTF.position = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide);
    }

    //设置当前的门，默认位置门和特殊设置门
    public void SetDoor(bool isDefault, Vector3 doorSPos, Vector3 doorEPos)
    {
        // Selecting doors resets tempWide to savewide and releases any lock; there is no
        // endless-mode override here.
        if (isDefault)
        {
            CurDoorSPos = doorS.position;
            CurDoorEPos = doorE.position;
        }
        else
        {
            CurDoorSPos = doorSPos;
            CurDoorEPos = doorEPos;
        }
        tempWide = savewide;
        isLockScene = false;
    }

    //判断是否到视阈
    public bool IsInCameraView(Vector3 pos)
    {
        //判断这个点是否处于该视椎体内
        if (pos.z <= GetCorners(savedeepth)[1].z && pos.z >= GetCorners(savedeepth)[0].z)
        {
            return true;
        }
        else return false;
    }

    //判断是否到视阈底部
    public bool IsInCameraView2(Vector3 pos)
    {
        //判断这个点是否处于该视椎体内
        if (pos.y <= GetCorners(savedeepth)[0].y && pos.y >= GetCorners(savedeepth)[2].y)
        {
            return true;
        }
        else return false;
    }

    //获得视角边缘的位置
    public Vector3[] getCornersPos()
    {
        // Visibility checks use the slice at distance savedeepth.
        return GetCorners(savedeepth);
    }


    //获得视角边缘的位置
    public Vector3[] GetCorners(float distance)
    {
        // Same corner layout as CameraMgr.GetCorners: top-left, top-right, bottom-left,
        // bottom-right, with field of view and aspect taken from Camera.main.
        Vector3[] corners = new Vector3[4];
        float fieldOfViewinRangles = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;//由于摄像机的FieldOfView返回的是角度 所以我们先需要将其转化为弧度 1度=π/180弧度 度乘上π/180就是弧度
        float aspectRatio = Camera.main.aspect;						//视口高宽比
        float halfHeight = distance * Mathf.Tan(fieldOfViewinRangles);//在设定的距离distance上视椎体横切面的一半长度		
        float halfWidth = halfHeight * aspectRatio;					//在设定的距离distance上视椎体横切面的一半宽度	
                                                                    //各个点从摄像机位置分别加减Vector3.right Vector3.up方向上halfWidth halfHeight长度，再沿Vector3.forward方向推进distance距离，就是该4个点的位置了
        corners[0] = myTF.position - myTF.right * halfWidth;		//WorldSpaceTopLeft
        corners[0] += myTF.up * halfHeight;
        corners[0] += myTF.forward * distance;

        corners[1] = myTF.position + myTF.right * halfWidth;		//WorldSpaceTopRight
        corners[1] += myTF.up * halfHeight;
        corners[1] += myTF.forward * distance;

        corners[2] = myTF.position - myTF.right * halfWidth;		//WorldSpaceBottomLeft
        corners[2] -= myTF.up * halfHeight;
        corners[2] += myTF.forward * distance;

        corners[3] = myTF.position + myTF.right * halfWidth;		//WorldSpaceBottomRight
        corners[3] -= myTF.up * halfHeight;
        corners[3] += myTF.forward * distance;

        // Also refreshes AreaLeftPos on every call.
        AreaLeftPos[0] = corners[2].y; AreaLeftPos[1] = corners[0].z;
        return corners;
    }

    //设置摄象机跟随镜头位置
    public void SetCameraMove(bool isDeafult, float deepth, float heigh, float Twide, float tm)
    {
        // Suspends following during the tween. The end point is fixed at call time, and only the z
        // and y areas are recomputed on arrival.
        isCanMove = false;
        if (isDeafult)
        {
            savedeepth = Orideepth;
            saveHeigh = Oriheigh;
            savewide = Oriwide;
        }
        else
        {
            savedeepth = deepth;
            saveHeigh = heigh;
            savewide = Twide;
        }
        tempWide = savewide;
        myTF.DOMove(new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), tm)
            .OnComplete(() =>
            {
                TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
                TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
                isCanMove = true;
            }
            );
    }

    //屏幕震动效果
    public void shakeScreen()
    {
        // Activates the single shake effect object; nothing here turns it off.
        ShakeScreenCamera.gameObject.SetActive(true);
    }

    //设置玩家位置
    public void SetPlayerPos(Transform TF)
    {
        // Sets only TF's z, to the camera z minus savewide, which is where the player stands under
        // normal following. For example, camera z 20 with savewide 5 gives 15.
        Tool.SetPositionZ(TF, myTF.position.z - savewide);
    }

    //释放技能时拉进镜头
    public void SetSkillCamera(bool isShow)
    {
        // Shows or hides the close-up camera object.
        SkillCamera.gameObject.SetActive(isShow);
    }
}
