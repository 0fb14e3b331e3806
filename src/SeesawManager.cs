/*
 * Tilts a seesaw, sends the player along a path, and lets a mouse drag cut a chain. The tilt
 * starts from the K key or from a Cut-layer collider entering the trigger, and runs once because
 * of isUseSeesaw. A Player-layer collider entering enables cutting. While the button is held, each
 * frame raycasts the Cut layer, moves the cut effect to the hit, and samples points. On release,
 * any sample near a chain node hides the second node.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


/// <summary>
/// 跷跷板控制
/// </summary>
public class SeesawManager : MonoBehaviour
{
    /// <summary>
    /// 是否使用跷跷板
    /// </summary>
    private bool isUseSeesaw;

    /// <summary>
    /// 切割层级
    /// </summary>
    private int cutLayer;

    /// <summary>
    /// 是否可以切割
    /// </summary>
    private bool isCanCut;

    /// <summary>
    /// 鼠标点击位置列表
    /// </summary>
    private List<Vector3> cutLinePoint = new List<Vector3>();

    /// <summary>
    /// 是否需要教学
    /// </summary>
    [CNName("是否需要教学")]
    public bool isNeedTeach;

    /// <summary>
    /// 玩家移动路径
    /// </summary>
    [CNName("玩家移动路径")]
    public WalkPathControl path;

    /// <summary>
    /// 跷跷板
    /// </summary>
    [CNName("跷跷板")]
    public GameObject qiaoqiaoban;

    /// <summary>
    /// 切割特效
    /// </summary>
    [CNName("切割特效")]
    public GameObject cutEffect;

    /// <summary>
    /// 收集鼠标点击位置频率
    /// </summary>
    private float collectTime = 0.05f;

    /// <summary>
    /// 链条节点
    /// </summary>
    [Header("链条节点")]
    public GameObject[] chainPoint;

    /// <summary>
    /// 手指滑动点与链条点相交的距离
    /// </summary>
    [CNName("手指滑动点与链条点相交的最小距离")]
    public float minDistance;

    /// <summary>
    /// 是否使用自定义曲线
    /// </summary>
    [CNName("是否使用自定义动画播放速率曲线")]
    public bool isUseCustomEase;

    /// <summary>
    /// 指定玩家移动速率曲线
    /// </summary>
    [KV.VisibilityWithBool("isUseCustomEase", true)]
    public AnimationCurve curve;

    /// <summary>
    /// 指定玩家移动速率曲线
    /// </summary>
    [KV.VisibilityWithBool("isUseCustomEase", false)]
    public Ease ease;

    /// <summary>
    /// 教学镜头脚本挂载组件
    /// </summary>
    [CNName("教学镜头脚本挂载组件")] public GameObject teachObj;

    /// <summary>
    /// Resolves the Cut layer index once; teachObj is shown only when teaching is needed.
    /// </summary>
    private void Awake()
    {
        cutLayer = LayerMask.NameToLayer("Cut");
        teachObj.SetActive(isNeedTeach);

        for (int i = 0; i < chainPoint.Length; i++)
        {
            WDebug.WLog("各个链条节点位置信息：" + chainPoint[i].transform.position);
        }

    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            QiaoDong();
        }

        ReleaseBall();
    }

    /// <summary>
    /// 跷动
    /// </summary>
    private void QiaoDong()
    {
        if (!isUseSeesaw)
        {
            isUseSeesaw = true;

            // Keeps the current x and y angles and tweens z to 32 degrees over 1.5 seconds,
            // starting slowly.
            qiaoqiaoban.transform.DORotate(new Vector3(qiaoqiaoban.transform.localEulerAngles.x,
                qiaoqiaoban.transform.localEulerAngles.y, 32f), 1.5f).SetEase(Ease.InQuad).OnComplete
                (() =>
                {
                });
            PlayerMove();
        }
    }

    /// <summary>
    /// 玩家移动
    /// </summary>
    private void PlayerMove()
    {
        if (isUseCustomEase)
        {
            // The player follows the path points for 2.5 seconds on a Catmull-Rom curve, looking
            // slightly ahead. When done, its local rotation is zeroed and it enters RushEnd. Only
            // the easing differs between the two branches.
            var tween = Player.self.transform.DOPath(path.pointPath, 2.5f, PathType.CatmullRom,
                PathMode.Ignore, 10).SetLookAt(0.1f).OnComplete(() =>
                {
                    Player.self.myTF.localEulerAngles = Vector3.zero;
                    Player.self.SetState(Player.StateEnum.RushEnd);
                });

            tween.SetEase(curve);
        }
        else
        {
            var tween = Player.self.transform.DOPath(path.pointPath, 2.5f, PathType.CatmullRom,
                PathMode.Ignore, 10).SetLookAt(0.1f).OnComplete(() =>
                {
                    Player.self.myTF.localEulerAngles = Vector3.zero;
                    Player.self.SetState(Player.StateEnum.RushEnd);
                });

            tween.SetEase(ease);
        }
        
    }

    /// <summary>
    /// 铁球释放
    /// </summary>
    private void ReleaseBall()
    {
        if (!isCanCut)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            WDebug.WLog("清空上一次手指点击位置列表");
            // Each new press starts a fresh sample list, so only the latest drag is tested on
            // release.
            cutLinePoint.Clear();
        }

        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // 1 << cutLayer turns the layer index into a mask, so only Cut colliders are hit.
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, (1 << cutLayer)))
            {
                cutEffect.transform.position = hit.point;

                CollectLinePoint(hit.point);

                WDebug.WLog("当前射线触发位置:" + hit.point);
            }

            // The effect is switched on every frame the button is held, even when nothing is hit.
            cutEffect.SetActive(true);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A sample within minDistance of any node counts as a cut. chainPoint[1] is then
            // hidden whichever node was close, so at least two nodes are needed.
            if (IsCutChain())
            {
                chainPoint[1].SetActive(false);
            }
        }
    }

    private bool IsCutChain()
    {
        WDebug.WLog("记录的手指滑动点数：" + cutLinePoint.Count);

        for (int i = 0; i < cutLinePoint.Count; i++)
        {
            for (int j = 0; j < chainPoint.Length; j++)
            {
                float linePointDistance = Vector3.Distance(cutLinePoint[i], chainPoint[j].transform.position);
                WDebug.WLog("交点间距离" + linePointDistance);
                if (linePointDistance <= minDistance)
                {

                    WDebug.WLog("切割到链条");
                    return true;

                }
            }
        }

        return false;
    }

    /// <summary>
    /// 收集鼠标点击位置
    /// </summary>
    /// <param name="linePoint"></param>
    private void CollectLinePoint(Vector3 linePoint)
    {
        // The timer counts down only on frames with a hit and carries over between drags. At 60
        // fps, about 0.0167 s per frame, a point is added roughly every third hitting frame.
        collectTime -= Time.deltaTime;

        if (collectTime <= 0)
        {
            WDebug.WLog("收集鼠标点击位置");

            cutLinePoint.Add(linePoint);

            collectTime = 0.05f;
        }
    }

    /// <summary>
    /// A Cut-layer entry tilts the seesaw; a Player-layer entry enables cutting, which nothing here
    /// turns off again.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == cutLayer)
        {
            WDebug.WLog("铁球触发跷跷板");
            QiaoDong();

        }
        else if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            WDebug.WLog("玩家站在跷跷板上");
            isCanCut = true;
        }
    }

}
