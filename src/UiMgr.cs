/*
 * A UI manager kept across scene loads. It finds or loads panels under one canvas by name, runs
 * the topmost back action on Escape, and loads card, partner and item sprites from Resources
 * folders. It also lays out grid items and greys out image trees. Panels push their own close
 * actions onto PanelAction and pop them when disabled, so Update only calls the last one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI管理器：界面根节点、返回键栈、按名字取界面、图标和格子排列
/// </summary>
public class UiMgr : MonoBehaviour
{
    public static UiMgr self;

    /// <summary>
    /// 所有界面的根画布
    /// </summary>
    public Canvas uiCanvas;
    /// <summary>
    /// 画布相机（不是UICamera类，那是场景跟随相机）
    /// </summary>
    public Camera UICamera;
    public PanelShowTips panelShowTips;
    public PanelLoading panelLoading;
    /// <summary>
    /// 章节地图背景（可为空）
    /// </summary>
    public GameObject mapBackGround;
    public Transform mapBG;
    public AudioClip gameBgAudio;
    public AudioClip BossBgAudio;
    /// <summary>
    /// 技能音效，[0].audioClips[技能序号]
    /// </summary>
    public PlayerSkillAudio[] playerSkillAudios;

    /// <summary>
    /// 屏幕不窄于16:9时为true；InitGame.AutoScale在窄屏上置false（跳过四格动画）
    /// </summary>
    [NonSerialized]
    public bool isOriresolution = true;

    /// <summary>
    /// 返回键栈：界面在OnEnable里压入关闭方法，在OnDisable里弹出最后一个
    /// </summary>
    [NonSerialized]
    public List<Action> PanelAction = new List<Action>();

    const string CardIconPath = "CardIcon/";
    const string PartnerIconPath = "PartnerIcon/";
    const string ItemIconPath = "ItemIcon/";

    void Awake()
    {
        // self is set here, so UiMgr.self is null until this object has awoken. A second UiMgr
        // would overwrite it.
        self = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // 返回键只执行栈顶的方法，不弹出：界面关闭时自己的OnDisable会弹出
        if (Input.GetKeyDown(KeyCode.Escape) && PanelAction.Count > 0)
        {
            PanelAction[PanelAction.Count - 1]();
        }
    }

    #region 界面
    /// <summary>
    /// 按名字取画布下的界面（可未激活）；没有就从Resources加载同名预制体，放到画布下并改名；都没有返回null
    /// </summary>
    public Transform GetPanel(string panelName)
    {
        Transform panel = uiCanvas.transform.Find(panelName);
        if (panel == null)
        {
            GameObject prefab = Resources.Load(panelName) as GameObject;
            if (prefab == null) return null;
            GameObject go = Instantiate(prefab, uiCanvas.transform);
            // Renaming drops the "(Clone)" suffix, so the next Find by the same name returns this
            // instance instead of loading another copy.
            go.name = panelName;
            panel = go.transform;
        }
        return panel;
    }

    /// <summary>
    /// 打开界面：先执行beforeOpen（设置界面OnEnable要读的参数），再激活并放到最前
    /// </summary>
    public void OpenPanel(string panelName, Action beforeOpen = null)
    {
        Transform panel = GetPanel(panelName);
        if (panel == null) return;
        // beforeOpen runs before SetActive so that the panel's OnEnable sees the values it sets.
        // If the panel is already active, OnEnable does not run again and only the sibling order
        // changes.
        if (beforeOpen != null) beforeOpen();
        panel.SetAsLastSibling();
        panel.gameObject.SetActive(true);
    }

    public void HidePanel(string panelName)
    {
        // Unlike GetPanel this never loads a prefab. A name not found under the canvas is ignored.
        Transform panel = uiCanvas.transform.Find(panelName);
        if (panel) panel.gameObject.SetActive(false);
    }

    public bool IsPanelOpen(string panelName)
    {
        Transform panel = uiCanvas.transform.Find(panelName);
        return panel && panel.gameObject.activeSelf;
    }
    #endregion

    #region 图标
    public Sprite GetCardIcon(string iconName)
    {
        // Resources.Load gives null when no sprite exists at the path, so an unknown icon name
        // yields null.
        return Resources.Load<Sprite>(CardIconPath + iconName);
    }

    public Sprite GetPartnerIcon(string iconName)
    {
        return Resources.Load<Sprite>(PartnerIconPath + iconName);
    }

    public Sprite GetItemIcon(string iconName)
    {
        return Resources.Load<Sprite>(ItemIconPath + iconName);
    }
    #endregion

    #region 格子排列
    /// <summary>
    /// 在parent下生成count个item，序号从startIndex开始，每行lineNum个，间距space，pivot为行的对齐（0.5居中）；
    /// 名字为namePrefix+序号，每生成一个回调(物体, 序号)
    /// </summary>
    public void CreatPackage(GameObject item, Transform parent, int startIndex, int count, int lineNum, float pivot, float space,
        string namePrefix, Action<GameObject, int> callBack)
    {
        // Positions use the absolute index i. With startIndex 6 and lineNum 3, the first item goes
        // to row 2, column 0, continuing an earlier grid.
        for (int i = startIndex; i < startIndex + count; i++)
        {
            GameObject go = Instantiate(item, parent);
            go.name = namePrefix + i;
            go.transform.localPosition = GetPackagePos(i, lineNum, pivot, space);
            if (callBack != null) callBack(go, i);
        }
    }

    /// <summary>
    /// 按同样规则重新排列parent下前childCount个子物体中激活的那些
    /// </summary>
    public void FixPackage(Transform parent, int childCount, int lineNum, float pivot, float space)
    {
        int index = 0;
        // childCount must not exceed parent.childCount, or GetChild throws. Inactive children keep
        // their position, while active ones close up into consecutive slots from 0.
        for (int i = 0; i < childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = GetPackagePos(index++, lineNum, pivot, space);
        }
    }

    Vector3 GetPackagePos(int index, int lineNum, float pivot, float space)
    {
        // x centres the row by pivot. With lineNum 3, pivot 0.5 and space 100, indexes 0, 1 and 2
        // get x = -100, 0 and 100, and index 4 sits at (0, -100). lineNum must be positive,
        // because the modulo and division throw on 0.
        return new Vector3((index % lineNum - (lineNum - 1) * pivot) * space, -(index / lineNum) * space, 0);
    }
    #endregion

    /// <summary>
    /// 置灰（已领取）或恢复原色
    /// </summary>
    public void setShadowColor(Transform tf, bool isShadow)
    {
        // Passing true also tints images on inactive children. Restoring always sets white, not
        // each image's former color.
        Image[] images = tf.GetComponentsInChildren<Image>(true);
        for (int i = 0; i < images.Length; i++)
        {
            images[i].color = isShadow ? Color.gray : Color.white;
        }
    }

    /// <summary>
    /// Serializable so the inspector can edit one clip array per entry of playerSkillAudios.
    /// </summary>
    [Serializable]
    public class PlayerSkillAudio
    {
        public AudioClip[] audioClips;
    }

    /// <summary>
    /// 图片数字的种类（序列化在SpriteNumber上，顺序不能改）
    /// </summary>
    public enum NumSpriteEnum
    {
        Yellow,
        Red,
        White,
        Green,
        CoinsNum,
        RMBNum,
        LevelNum,
        LvNum,
        HurtNum,
        PowerNum,
        RMB_YellowNum,
        HeartNum,
        BossHp,
        WaveNum,
        HitNum,
        TargetNum,
        ChapterNum,
        RMB_Blue,
        DistanceNum,
        EndLessWaveNum,
        EndLessWaveNum1
    }

    /// <summary>
    /// 对话类型（只有DialoguePlay引用，无成员被使用）
    /// </summary>
    public enum DialogueEnum
    {
    }

    [Serializable]
    public class DialogueOfRole
    {
    }
}
