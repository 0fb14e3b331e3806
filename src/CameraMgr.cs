/*
 * Drives the main follow camera. Awake registers the static instance and, when no Data object
 * exists yet, builds test managers and a player. LateUpdate finds the player once, snaps to it,
 * then each frame lerps toward the player plus depth, height and width offsets. Two door positions
 * set by SetDoor bound the walkable stretch: once a screen edge reaches a door, the camera locks
 * until the player is back at the usual width offset. Update records how far the camera moved, and
 * the tweens in SetCameraMove and MoveToTarget suspend following through isCanMove until they
 * finish.
 */
using DG.Tweening;					//函数动画插件
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//摄像机跟随
public class CameraMgr : MonoBehaviour {
	/// <summary>
	/// Set in Awake; the last instance to wake wins, and scripts such as SetCameraView reach the
	/// camera through it.
	/// </summary>
	public static CameraMgr self;                    //引用本脚本的标签
	[System.NonSerialized]public Camera thisCamera;  //仅引用本身
	[System.NonSerialized]public Transform myTF;     //仅引用本身
    /// <summary>
    /// Default door transforms read by SetDoor(true, ...), which Start calls, so both must be
    /// assigned before Start runs.
    /// </summary>
    public Transform doorS;                             //两门门头的位置（定死位置）
	public Transform doorE;                             //两门门尾的位置（定死位置）
	public Transform ShakeScreenCamera;                 //屏幕震动时的摄像机特效
    public Transform ShakeScreenCamera2;                 //屏幕震动时的摄像机特效
    public Transform SkillCamera;                       //放技能时的动态镜头拉近
	/// <summary>
	/// Copies of the active door positions. The follow logic compares only their z (or x when
	/// turned), and endless mode pushes the end door's z to float.MaxValue.
	/// </summary>
	[System.NonSerialized]public Vector3 CurDoorSPos;   //当前正在使用门的门头位置
	[System.NonSerialized]public Vector3 CurDoorEPos;   //当前正在使用门的门尾位置
	public Transform lookTarget;    	                //摄像机视野注视位置
	/// <summary>
	/// Camera position as of the previous Update, used only to compute curMoveV3.
	/// </summary>
	[System.NonSerialized]public Vector3 lastPositonV3; //引用用的不修改
	/// <summary>
	/// Movement the camera made since the previous Update, forced to zero while the view is locked
	/// at a door.
	/// </summary>
	[System.NonSerialized]public Vector3 curMoveV3;     //每帧摄像机跟随的时候所跟随的距离差
	/// <summary>
	/// Extents of the view rectangle at distance savedeepth, filled when the player is first found
	/// and after each SetCameraMove tween.
	/// </summary>
	[System.NonSerialized]public float TheCameraZArea;  //摄影机关照区域Z轴
	[System.NonSerialized]public float TheCameraYArea;  //摄影机关照区域Y轴
	[System.NonSerialized]public float TheCameraXArea;  //摄影机关照区域X轴
	/// <summary>
	/// Serialized default offsets. Start copies them into the save fields, and SetCameraMove with
	/// isDeafult restores them.
	/// </summary>
	[CNName("高度_Y")] public float Oriheigh;           //摄影机移动的时候与所看注视位置的高度差
	[CNName("长度_Z")] public float Oriwide;           //摄影机移动的时候与所看注视位置的长度差
	[CNName("深度_X")] public float Orideepth;                             //摄影机移动的时候与所看注视位置的深度差
	/// <summary>
	/// Working offsets used for following; SetCameraMove replaces them, so they can differ from the
	/// Ori values.
	/// </summary>
	float savedeepth;       //同上
	float savewide;		    //同上
	float saveHeigh;        //同上
	/// <summary>
	/// Current z offset from the player: savewide while following normally, and the frozen
	/// camera-to-player gap while locked at a door.
	/// </summary>
	float tempWide;		    //同上
	[System.NonSerialized]public bool isCanMove;         //是否能进行跟随
	bool isFindTarget;      //是否找到玩家
	/// <summary>
	/// True while the camera holds still because a door is on screen; this blocks the lerp and
	/// zeroes curMoveV3.
	/// </summary>
	bool isLockScene;       //是否锁住位置
	[CNName("战斗界面")] public GameObject gamePanel;     //场景玩家显示隐藏
	[CNName("使用新的角色")] public bool useNewPlayer;               //暂时使用 新角色
	/// <summary>
	/// These four are overwritten by MoveCameraPos whenever it runs with useNew, so inspector
	/// values matter only until then.
	/// </summary>
	[CNName("记录较小的门位置")] public float recordMinDoorPos;
	[CNName("记录较大的门位置")] public float recordMaxDoorPos;
	[CNName("记录较小的屏幕位置")] public float recordMinScreenPos;
    [CNName("记录较大的屏幕位置")] public float recordMaxScreenPos;
	/// <summary>
	/// True when the scene was started without a Data object, which triggers the test setup in
	/// Awake.
	/// </summary>
	[System.NonSerialized]public bool isSceneStart = false;    //是否是直接开游戏，用来创建测试角色
    /// <summary>
    /// Multiplied by Tool.deltaTime to give the fraction of the remaining gap closed per frame;
    /// Vector3.Lerp clamps that fraction to 1.
    /// </summary>
    public float cameraDampSpeed = 10;                        //镜头跟随的光滑度

    //下门屏幕左边限制区间和屏幕右边的限制区间
    [System.NonSerialized]public float[] AreaLeftPos = new float[2];

    /// <summary>
    /// Scratch values for MoveCameraPos(true): target, doors, camera, player and both screen edges
    /// projected onto the active run axis.
    /// </summary>
    float recordCurDoorSPos, recordCurDoorEPos, recordCurTargetPos, recordMyPos, recordPlayerPos, recordScreenLeft, recordScreenRight;
    Vector3 adpatePostion;
    /// <summary>
    /// The test setup runs in Awake, before any Start, so the Data, pools and player it spawns
    /// exist by the time Start methods run.
    /// </summary>
    void Awake() {
		self = this;
		myTF = transform;
		thisCamera = GetComponent<Camera>();
		isCanMove = true;
		//暂时通过下面的相关代码修正直接点击运行游戏的时候的错误
		ZhiJieYunXin();
    }

	/// <summary>
	/// 开始读取数据并初始化游戏，用来修正暂时直接运行游戏时，因为没有起始门导致的错误和调试，还有因为没有起始门导致各功能不能正常运作
	/// </summary>
	void ZhiJieYunXin() {
		// A null Data.self means no earlier scene created the game data. Only in that case does
		// the rest of the method build the test setup.
		isSceneStart = Data.self == null;
		if (!isSceneStart) return;
		// Each prefab is loaded from Resources and renamed to drop the (Clone) suffix that
		// Instantiate adds.
		GameObject AddUiPool = Instantiate(Resources.Load("TestFor/UiPool") as GameObject);
		AddUiPool.name = "UiPool";
		GameObject AddObjPool = Instantiate(Resources.Load("TestFor/ObjectPool") as GameObject);
		AddObjPool.name = "ObjectPool";
		GameObject AddPathPool = Instantiate(Resources.Load("TestFor/PathPool") as GameObject);
		AddPathPool.name = "PathPool";
		GameObject AddDatas = Instantiate(Resources.Load("TestFor/GameData") as GameObject);
		AddDatas.name = "GameData";

		// Wires the three new pools into the new Data component by hand.
		Data tempData = AddDatas.GetComponent<Data>();
		tempData.uiPool = AddUiPool.GetComponent<Pool>();
		tempData.objectPool = AddObjPool.GetComponent<Pool>();
		tempData.pathPool = AddPathPool.GetComponent<Pool>();

		GameObject AddAllPlayer = Instantiate(Resources.Load("TestFor/GamePlayers") as GameObject);
		AddAllPlayer.name = "GamePlayers";
		GameObject AddChapter = Instantiate(Resources.Load("TestFor/ChaptersMgr") as GameObject);
		AddChapter.name = "Chapters";
		GameObject AddSpriterNumberMgr = Instantiate(Resources.Load("TestFor/SpriterNumberMgr") as GameObject);
		AddSpriterNumberMgr.name = "SpriterNumberMgr";
		GameObject AddWeatherMgr = Instantiate(Resources.Load("TestFor/WeatherMgr") as GameObject);
		AddWeatherMgr.name = "WeatherMgr";
		GameObject SoundEffectMgr = Instantiate(Resources.Load("TestFor/SoundEffectMgr") as GameObject);
		SoundEffectMgr.name = "SoundEffectMgr";

		// useNewPlayer picks index 0; otherwise the index is Data.MaxPlayer. The player and the
		// follower both spawn at the object named StartPoint.
		GameObject tempPlayer = Instantiate(GamePlayers.self.players[useNewPlayer ? 0 : Data.MaxPlayer], GameObject.Find("StartPoint").transform.position, Quaternion.identity);
		// Player.self is read right after Instantiate, so the spawned player must have registered
		// itself during that call.
		Player.self.IsShiYong = false;
		GameObject tempFollow = Instantiate(GamePlayers.self.followCs[useNewPlayer ? 0 : Data.MaxFollowC].gameObject, GameObject.Find("StartPoint").transform.position, Quaternion.identity);

	}

	/// <summary>
	/// Deactivates the given panel after five seconds of scaled time.
	/// </summary>
	IEnumerator DelayHidePanel(GameObject panel) {
		yield return new WaitForSeconds(5);
		panel.SetActive(false);
	}

	/// <summary>
	/// Copies the serialized offsets into the working ones, seeds the movement tracker and selects
	/// the default doors.
	/// </summary>
	void Start () {
		savewide = Oriwide;
		savedeepth = Orideepth;
		saveHeigh = Oriheigh;
		tempWide = savewide;
		lastPositonV3 = myTF.position;
		SetDoor(true, Vector3.zero, Vector3.zero);
	}

	void Update() {
		// Update runs before LateUpdate, so this captures the move made by the previous frame's
		// follow step or by any tween.
		curMoveV3 = myTF.position - lastPositonV3;//获取摄像机每帧跟随所对应的移动参数
		if (isLockScene) curMoveV3 = Vector3.zero; //是否允许滚动
		lastPositonV3 = myTF.position;
	}

	void LateUpdate() {
		//找到玩家
		if (null == lookTarget) {
			// isFindTarget makes the search one-shot: if lookTarget later becomes null, following
			// stops instead of reattaching.
			if (isFindTarget || null == Player.self) return;
			isFindTarget = true;
			lookTarget = Player.self.myTF;
			SetMoveToLookTarget();
			// Area sizes are corner differences: top-right minus top-left in z, top minus bottom
			// in y, and top-left minus top-right in x.
			TheCameraZArea = getCornersPos()[1].z - getCornersPos()[0].z;
			TheCameraYArea = getCornersPos()[0].y - getCornersPos()[2].y;
            TheCameraXArea = getCornersPos()[0].x - getCornersPos()[1].x;
        }
        // Follows only while isCanMove is true; the tweens clear it until they complete.
        if (!isCanMove) return;
        MoveCameraPos(false);
    }

    //把Z轴改成X轴大表示当前玩家向右方跑，把Z轴都改成X轴的代码，中间镜头跟随部分
    void MoveCameraPos(bool useNew) {
        // This branch projects every position onto z, or onto x when Data.self.isPlayerTrunX, and
        // sorts the doors and screen edges into min and max, so it works whichever way the run
        // axis points.
        if (useNew)
        {
            recordCurTargetPos = !Data.self.isPlayerTrunX ? lookTarget.position.z : lookTarget.position.x;
            recordCurDoorSPos = !Data.self.isPlayerTrunX ? CurDoorSPos.z : CurDoorSPos.x;
            recordCurDoorEPos = !Data.self.isPlayerTrunX ? CurDoorEPos.z : CurDoorEPos.x;
            recordMyPos = !Data.self.isPlayerTrunX ? myTF.position.z : myTF.position.x;
            recordPlayerPos = !Data.self.isPlayerTrunX ? Player.self.myTF.position.z : Player.self.myTF.position.x;
            recordScreenLeft = !Data.self.isPlayerTrunX ? getCornersPos()[0].z : getCornersPos()[0].x;
            recordScreenRight = !Data.self.isPlayerTrunX ? getCornersPos()[1].z : getCornersPos()[1].x;

            recordMinDoorPos = recordCurDoorSPos > recordCurDoorEPos ? recordCurDoorEPos : recordCurDoorSPos;
            recordMaxDoorPos = recordCurDoorSPos > recordCurDoorEPos ? recordCurDoorSPos : recordCurDoorEPos;

            recordMinScreenPos = recordScreenLeft > recordScreenRight ? recordScreenRight : recordScreenLeft;
            recordMaxScreenPos = recordScreenLeft > recordScreenRight ? recordScreenLeft : recordScreenRight;

            // Door checks apply only while the target is strictly between the doors.
            if (recordCurTargetPos > recordMinDoorPos && recordCurTargetPos < recordMaxDoorPos)
            {
                WDebug.WLog("玩家在两门中间", "recordMinPos:" + recordMinDoorPos, "recordMaxPos:" + recordMaxDoorPos);
                // The left screen edge has reached or passed the lower door. The camera freezes at
                // the current camera-to-player gap until that gap reaches savewide again, then
                // normal following resumes.
                if (recordMinScreenPos - recordMinDoorPos <= 0) { //镜头左边界的X轴靠左门头
                    WDebug.WLog(ColorDebug.橙, "玩家在屏幕上看见左边门", "savewide:" + savewide);
                    tempWide = recordMyPos - recordPlayerPos;
                    isLockScene = true; if (Mathf.Abs(recordMyPos - recordCurTargetPos) >= savewide) { tempWide = savewide; isLockScene = false; }
                }
                if (recordMaxDoorPos - recordMaxScreenPos <= 0) { //镜头右边界的X轴靠右门头
                    WDebug.WLog(ColorDebug.橙, "玩家在屏幕上看见右边门");
                    tempWide = recordMyPos - recordPlayerPos;
                    isLockScene = true; if (Mathf.Abs(recordMyPos - recordCurTargetPos) >= savewide) { tempWide = savewide; isLockScene = false; }
                }
                // Unlocks once both doors lie outside the screen edges, even if the gap has not
                // returned to savewide.
                if (isLockScene && recordMinDoorPos - recordMinScreenPos < 0 && recordMaxDoorPos - recordMaxScreenPos > 0) {
                    WDebug.WLog("重置锁定屏幕");
                    isLockScene = false;
                }
            }
            // In the x case the camera sits at the target minus the absolute width, so it trails
            // the target along x whatever the sign of tempWide.
            if (!Data.self.isPlayerTrunX) adpatePostion = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, recordCurTargetPos + tempWide);
            else adpatePostion = new Vector3(recordCurTargetPos - Mathf.Abs(tempWide), lookTarget.position.y + saveHeigh, lookTarget.position.z + savedeepth);
            // Moves only when unlocked and the game is not won.
            if (!isLockScene && !Data.self.isGameWin) myTF.position = Vector3.Lerp(myTF.position, adpatePostion, cameraDampSpeed * Tool.deltaTime);
        } else {
            // Z-only branch. The door checks run only when the target z is strictly between the
            // start and end door z, which assumes the start door has the smaller z.
            if (lookTarget.position.z > CurDoorSPos.z)
            if (lookTarget.position.z < CurDoorEPos.z)
            {
                // The start door is at or beyond the left edge. For example, with savewide 5,
                // camera z 10 and player z 3, tempWide becomes 7 and the view locks. Once the
                // player reaches z 6 the gap is 4 ≤ 5, so tempWide returns to 5 and following
                // resumes.
                if (CurDoorSPos.z - GetCorners(savedeepth)[0].z >= 0)//Dist视角距左门头超过0
                {//屏幕走的距离等于 镜头距玩家Z轴的位置差 （和玩家X轴无关）
                    tempWide = myTF.position.z - Player.self.myTF.position.z;
                    isLockScene = true;
                    if (myTF.position.z - lookTarget.position.z <= savewide) { tempWide = savewide; isLockScene = false; }
                }
                // Mirror case with a one-unit margin: it locks when the right edge is within 1 of
                // the end door and unlocks once the gap grows to at least savewide.
                if (CurDoorEPos.z - GetCorners(savedeepth)[1].z <= 1)//Dist视角距右门头超过1
                {//屏幕走的距离等于 镜头距玩家Z轴的位置差 （和玩家X轴无关）
                    tempWide = myTF.position.z - Player.self.myTF.position.z;
                    isLockScene = true;
                    if (myTF.position.z - lookTarget.position.z >= savewide) { tempWide = savewide; isLockScene = false; }
                }
            }
            // The aim point is lookTarget + (savedeepth, saveHeigh, tempWide). For example,
            // cameraDampSpeed 10 and a delta of 0.02 close 20% of the remaining gap this frame.
            if (!isLockScene && !Data.self.isGameWin) myTF.position = Vector3.Lerp(myTF.position, new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), cameraDampSpeed * Tool.deltaTime);
        }
    }

    //摄像机直接移动到注视位置
    void SetMoveToLookTarget() {
		// Places the camera instantly at the same offset the follow lerp aims for, so the first
		// frame needs no long glide.
		myTF.position = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide);
	}

	//设置摄像机跟随的目标
    public void SetFollowTarget(Transform targetTF) {
        // Leaves isFindTarget unchanged. The camera glides to the new target through the normal
        // lerp rather than snapping.
        lookTarget = targetTF; 
    }

    //设置当前的门，默认位置门和特殊设置门
    public void SetDoor(bool isDefault,Vector3 doorSPos,Vector3 doorEPos) {
		// Default uses the door transforms; otherwise the given positions are used. Either way
		// tempWide and the lock are reset, so a locked camera is released whenever the doors
		// change.
		if (isDefault) {
			CurDoorSPos = doorS.position;
            CurDoorEPos = doorE.position;
            // With the end door at float.MaxValue, the right-door lock can never trigger, leaving
            // the start door as the only bound.
            if (Data.self && Data.self.endlessMode) CurDoorEPos.z = float.MaxValue;
        }else {
			CurDoorSPos = doorSPos;
			CurDoorEPos = doorEPos;
		}
		tempWide = savewide;
		isLockScene = false;
	}

  
	//判断是否在视阈Z轴范围内
    public bool IsInCameraViewZ(float posZ, float distance = 0f)
    {
		//判断这个点是否处于该视椎体内
		if (posZ <= GetCorners(savedeepth)[1].z + distance && posZ >= GetCorners(savedeepth)[0].z - distance) return true;
		else return false;
    }

	//判断是否到视阈底部
	public bool IsInCameraViewY(float posY, float distance = 0f) {
		//判断这个点是否处于该视椎体内
		if (posY <= GetCorners(savedeepth)[0].y + distance && posY >= GetCorners(savedeepth)[2].y - distance) return true;
		else return false;
	}

    //判断是否到视阈左右部
    public bool IsInCameraViweX(float posX, float distance = 0f) {
        //判断这个点是否处于该视椎体内
        float leftX = GetCorners(savedeepth)[0].x;
        float rightX = GetCorners(savedeepth)[1].x;
        // Min and max are taken because, depending on the camera's rotation, the left corner's x
        // can exceed the right one's. A distance above 0 widens the inclusive range and a negative
        // one narrows it.
        float minX = leftX > rightX ? rightX : leftX;
        float maxX = leftX > rightX ? leftX : rightX;
        if (posX >= minX - distance && posX <= maxX + distance) return true;
        else return false;
    }


    //获得镜头边缘的位置们
    public Vector3[] getCornersPos() {
        // All visibility checks and areas measure the frustum slice at distance savedeepth.
        return GetCorners(savedeepth);
    }

    //获得视角边缘的位置
    public Vector3[] GetCorners(float distance) {
		// Returns top-left, top-right, bottom-left and bottom-right of the slice at the given
		// distance along the camera's forward axis.
		Vector3[] corners = new Vector3[4];
		// Field of view and aspect come from Camera.main, but position and axes come from this
		// transform.
		float fieldOfViewinRangles = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;//由于摄像机的FieldOfView返回的是角度 所以我们先需要将其转化为弧度 1度=π/180弧度 度乘上π/180就是弧度
		float aspectRatio = Camera.main.aspect;						//视口高宽比
		// For example, a 60-degree field of view at distance 10 gives halfHeight 10·tan 30° ≈
		// 5.77, and a 16:9 aspect gives halfWidth ≈ 10.26.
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

        // Every call also refreshes AreaLeftPos with the bottom-left y and the top-left z.
        AreaLeftPos[0] = corners[2].y; AreaLeftPos[1] = corners[0].z;
		return corners;
	}

    //设置摄込镜头位置（一种情况：正在主角解救坦克时候）
    public void SetCameraMove(bool isDeafult, float deepth, float heigh, float Twide, float tm) {
        // Following stops for the whole tween. The player also loses control unless in the
        // ShowTankCome state.
        isCanMove = false;
        if (Player.self.curStateType != Player.StateEnum.ShowTankCome) {//如果主角站在接坦克的士兵时移动游戏镜头
            WDebug.WLog("玩家失控_cameraMgr" + Player.self.name);
            Player.self.IsDisControl = true;
        }
        // isDeafult restores the serialized offsets; otherwise the given ones become the working
        // offsets for all later following.
        if (isDeafult) {
            savedeepth = Orideepth;
            saveHeigh = Oriheigh;
            savewide = Oriwide;
        } else {
            savedeepth = deepth;
            saveHeigh = heigh;
            savewide = Twide;
        }
        tempWide = savewide;
        // The tween's end point is fixed from the target's position at call time; target movement
        // during the tween is not tracked.
        myTF.DOMove(new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), tm)
            .OnComplete(() => {
                // Areas are recomputed only after the camera arrives, since they depend on its
                // final position and depth.
                TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
                TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
                TheCameraXArea = GetCorners(savedeepth)[0].x - GetCorners(savedeepth)[1].x;
                isCanMove = true;
                // Control is returned only if the player is not in ShowTankCome and the endless
                // treasure panel is not open.
                if (Player.self.curStateType != Player.StateEnum.ShowTankCome && !PanelEndLessGetTreasure.bePanelActive()) {
                    WDebug.WLog("重置玩家失控_cameraMgr" + Player.self.name);
                    Player.self.IsDisControl = false; } ;
            }
            );
    }

	

    //屏幕震动效果
    public void shakeScreen(ShakeType shakeType)
    {
        // Turns on the chosen effect object if it is assigned. Other shake types do nothing, and
        // nothing here turns the effect off again.
        switch (shakeType)
        {
            case ShakeType.shakeType1:
                if (ShakeScreenCamera) ShakeScreenCamera.gameObject.SetActive(true);
                break;
            case ShakeType.shakeType2:
                if (ShakeScreenCamera2) ShakeScreenCamera2.gameObject.SetActive(true);
                break;
        }
    }

    //释放技能时拉进镜头
    public void SetSkillCamera(bool isShow) {
		// Shows or hides the close-up camera object.
		SkillCamera.gameObject.SetActive(isShow);
	}

	/// <summary>
	/// 镜头先走到某个位置，根据时间返回
	/// </summary>
	/// <param name="pos">位置</param>
	/// <param name="stayTm">停留时长</param>
	/// <param name="goTm">走过去时长</param>
	/// <param name="backTm">回来时长</param>
	/// <param name="isStopCamera">是否禁止镜头其他移动</param>
	public void MoveToTarget(Vector3 pos,Vector3 rot, float stayTm, float goTm, float backTm, bool isStopCamera = true) {
		// With isStopCamera true, following is suspended for the whole trip; with false, it
		// resumes as soon as the outbound move finishes.
		if (isStopCamera) isCanMove = false;
		Vector3 targetPos = pos;
        // Running tweens on this transform are killed first, without completing, so an unfinished
        // SetCameraMove or earlier trip neither competes with this one nor fires its completion.
        transform.DOKill();
        // When isStopCamera is true this completion does nothing, and following waits for the
        // return trip.
        transform.DOMove(targetPos, goTm).OnComplete(() => { if (!isStopCamera) isCanMove = true; });
        if (rot != Vector3.zero)
        {
            transform.DORotate(rot, goTm);
        }
		// A negative stayTm skips the return trip and leaves the camera at pos. With isStopCamera
		// set, following then stays off until something else sets isCanMove.
		if (stayTm >= 0) {
			Tool.SetCoroutine(this, () => {
				// Tool.SetCoroutine is given stayTm + goTm, so the wait includes the outbound
				// move. The return point is computed at that moment from the player's position
				// plus savewide, not tempWide.
				targetPos = Player.self.myTF.position + new Vector3(savedeepth, saveHeigh, savewide);
					// Rotates back to euler zero, not to the rotation held before the trip.
					if (rot != Vector3.zero)
                	{
                	    transform.DORotate(Vector3.zero, backTm);
                	}	
					transform.DOMove(targetPos, backTm).OnComplete(() => { 
						// Finishing the return trip re-enables following and player control.
						isCanMove = true; 
						Player.self.IsDisControl = false; 
					}); 
				}, stayTm + goTm);
		}
	}

    //获得视野的长宽高
    public float GetGameraPosDis(CameraPos pos) {
        // Uses the same corner differences as the area fields, but computed from the current
        // camera position; unknown enum values return 0.
        switch (pos) {
            case CameraPos.X:
                return getCornersPos()[0].x - getCornersPos()[1].x;
            case CameraPos.Y:
                return getCornersPos()[0].y - getCornersPos()[2].y;
            case CameraPos.Z:
                return getCornersPos()[1].z - getCornersPos()[0].z;
            default:
                return 0;
        }
    }
}
