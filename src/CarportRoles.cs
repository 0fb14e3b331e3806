/*
 * Spawns one copy of each tank or plane display model under matching slot transforms. Panels then
 * choose which slot is shown and slide the whole carport sideways out of and back into the
 * camera's view. ShowChangeRoles sets the current index in roleI, and the move, rotate and
 * animation methods read it, so callers set the index before a slide-in. Slides use camera corners
 * measured at the carport's starting distance, and each slide-in returns to the position recorded
 * at startup.
 */
using UnityEngine;
using DG.Tweening;
//坦克界面都可以用
public class CarportRoles : MonoBehaviour {
    /// <summary>
    /// Cloned model instances, indexed like the Data prefab arrays; these are separate from
    /// uiRoles, which are the slot objects that get shown and hidden.
    /// </summary>
    Transform[] roles;
    [CNName("平台展示类型(坦克/飞机)",false)]
    public RoleType roleType;
    [Header("展示的UI角色")]
    public Transform[] uiRoles ;
    [Header("展示的UI角色子类")]
    public Transform[] rolesItem;
    [CNName("渲染摄像机", false)]
    public UICamera cameraTF;
    [CNName("移出时间", false)]
    public float MoveOutTime;
    [CNName("进入时间", false)]
    public float MoveInTime;
    
    

    /// <summary>
    /// World position captured once in InitCarport; every slide-in tweens back to it.
    /// </summary>
    Vector3 initPos;
    [System.NonSerialized]
    public Transform myTF;
    /// <summary>
    /// Index of the role currently on display; it also picks the uiRoles slot that
    /// SetRoleRotationRound spins.
    /// </summary>
    private int roleI = 0;
    /// <summary>
    /// Camera-to-carport distance fixed at startup, so GetCorners gives edge points in the plane
    /// where the models stand.
    /// </summary>
    private float distance;

    void Awake() {
        InitCarport();
    }

    /// <summary>
    /// Re-applies the dragon/mech visibility on re-enable, because InitDragonAni otherwise runs
    /// only when a role slides in.
    /// </summary>
    void OnEnable() {
        if (roleType == RoleType.T_Tank) {
            InitDragonAni(roles[roleI].GetComponent<UiRole>());
        }
    }
    void InitCarport()
    {		
        myTF = transform;
        CloneRole();
        initPos = new Vector3(myTF.position.x, myTF.position.y, myTF.position.z);
        // Needs cameraTF assigned in the inspector before Awake, or this throws.
        distance = Vector3.Distance(myTF.position, cameraTF.transform.position);
    }
    void CloneRole()
    {
        if (roleType == RoleType.T_Plane)
            roles = new Transform[Data.self.UiRole_Plane.Length];
        else
            roles = new Transform[Data.self.UiRole_Tank.Length];
        // The loop runs over the Data prefab array length, so rolesItem needs at least that many
        // slots; SetParent with false keeps the prefab's local pose under the slot.
        for (int i = 0; i < roles.Length; i++) {
            roles[i] = Instantiate(roleType == RoleType.T_Tank ? Data.self.UiRole_Tank[i] : Data.self.UiRole_Plane[i]);
            roles[i].SetParent(rolesItem[i], false);
            roles[i].GetComponent<UiRole>().SetRoleI(i);
        }
    }


    void Update() {
    }
    public void moveRightInRoles() {
        WDebug.WLog(new object[]{"右边进入英雄:" + roleI});
        var curShowRole = roles[roleI].GetComponent<UiRole>(); ;
        InitDragonAni(curShowRole);
        // Corner index 3 gives the x and z for the right-hand slides and index 0 for the left-hand
        // ones; y is kept, so the carport moves only sideways.
        Vector3 [] roils = cameraTF.GetCorners(distance);
        var newPos = new Vector3(roils[3].x, transform.position.y, roils[3].z);
        myTF.position = newPos;
       
        // The carport jumps to the edge first and then tweens home. The completion check skips the
        // appear animation if the role or this carport was deactivated while the tween ran.
        var sid =  myTF.DOMove(initPos, MoveOutTime).OnComplete(()=> 
            {
                if(roles[roleI].gameObject.activeSelf && gameObject.activeSelf)
                    curShowRole.showRoleAppear(null);
            });
        
    }
    public void moveRightOutRoles() {
        Vector3 [] roils = cameraTF.GetCorners(distance);
        var newPos = new Vector3(roils[3].x, myTF.position.y, roils[3].z);
        myTF.DOMove(newPos, MoveOutTime);
    }

    public void moveLeftInRoles() {
        WDebug.WLog(new object[]{"左边进入英雄:" + roleI});
        var curShowRole = roles[roleI].GetComponent<UiRole>(); ;
        InitDragonAni(curShowRole);
        Vector3 [] roils = cameraTF.GetCorners(distance);
        var newPos = new Vector3(roils[0].x, myTF.position.y, roils[0].z);
        myTF.position = newPos;
        var sid =  myTF.DOMove(initPos, MoveOutTime).OnComplete(()=> 
            {
                if(roles[roleI].gameObject.activeSelf && gameObject.activeSelf)
                    curShowRole.showRoleAppear(null);
            });
        
    }
    public void moveLeftOutRoles() {
        Vector3 [] roils = cameraTF.GetCorners(distance);
        var newPos = new Vector3(roils[0].x, myTF.position.y , roils[0].z);
        myTF.DOMove(newPos, MoveOutTime);
    }
    public Tween SetRoleRotationRound() {
        // Target is the current local angle minus 360 on y; FastBeyond360 makes that one full turn
        // every 5 seconds, and -1 loops restart it forever. The tween is returned so the caller
        // can kill it.
        var rotate = uiRoles[roleI].localEulerAngles + new Vector3(0, -360, 0);
        var twIcon = uiRoles[roleI].DOLocalRotate(rotate, 5f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
        return twIcon;
    }
    //坦克界面
    public  void ShowChangeRoles(int index) {
        roleI = index;
        hideRoles();
       
        
        uiRoles[index].gameObject.SetActive(true);
        // Yaw follows the camera, e.g. camera yaw 180 gives 150 for tank slot 2 and 120 for every
        // other slot.
        if (roleType == RoleType.T_Tank && index == 2) {
            uiRoles[index].eulerAngles = new Vector3(0, cameraTF.transform.eulerAngles.y - 30f, 0);
        } else {
            uiRoles[index].eulerAngles = new Vector3(0, cameraTF.transform.eulerAngles.y - 60f, 0);
        }
    }
    public void ShowTanks(int roleI) {
        hideRoles();
        uiRoles[roleI].gameObject.SetActive(true);
    }
    void hideRoles() {
        for (int i = 0; i < uiRoles.Length; i++) {
            uiRoles[i].gameObject.SetActive(false);
        }
    }

    void InitDragonAni(UiRole curShowRole) {
        // Only tank role 4 has the two alternate models; exactly one is shown, according to
        // curJiJiaState (龙 or 机甲).
        if (roleI == 4 && roleType == RoleType.T_Tank) {
            curShowRole.baWangLongAni.gameObject.SetActive(curShowRole.curJiJiaState == UiRole.LongShenState.龙);
            curShowRole.jijiaAni.gameObject.SetActive(curShowRole.curJiJiaState == UiRole.LongShenState.机甲);
        }
    }

    public void ShowSpecialAni() {
        // Forwards the tap to the cloned model of the current role, not to its uiRoles slot.
        roles[roleI].GetComponent<UiRole>().SetShowSpecialAni();
    }
}
