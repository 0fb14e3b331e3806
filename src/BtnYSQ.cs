/*
 * Runs a click-driven reveal for a button. After a click the button tweens to a parent's anchored
 * position, triggers an open animation and a particle effect, then resets and opens a gift panel
 * once that animation ends. A small integer state, advanced in Update, sequences these steps; the
 * click handler and the tween callback also move it forward. On enable the button hides itself
 * when AldeniaManager.GetInstance.JudgeChannel() returns true.
 */
using UnityEngine;
using DG.Tweening;

public class BtnYSQ : MonoBehaviour
{
    /// <summary>
    /// 外界大图标的父节点坐标
    /// </summary>
    public RectTransform partentTrans;

    //自己的坐标
    public RectTransform trans;

    //大图标底层图片
    public Transform background;

    //展开之后的动画
    public Transform openParticle;

    public Animator myAnimator;

    [System.NonSerialized]
    public bool beShowYSQBtn;

    private int state = 0; //0是初始状态，1是打开按钮之后的等待状态，2是移动动画,3是爆炸效果，4是爆炸效果的第二个状态

    //保存图标初始位置
    private Vector2 initPos;


    // Use this for initialization
    void Awake()
    {
        // Stored so the state-4 reset can put the button back after it has moved onto the parent's
        // position.
        initPos = new Vector2(trans.anchoredPosition.x, trans.anchoredPosition.y);
        EventTriggerListener.Get(gameObject).onClick = OnButtonClick;

        beShowYSQBtn = ShowGiftBox.self.beShowGiftYSQBtn();

        
    }

    void OnEnable() 
    {
        state = 0;
        openParticle.gameObject.SetActive(false);
        background.gameObject.SetActive(false);

        if (AldeniaManager.GetInstance.JudgeChannel()) 
        {
            gameObject.SetActive(false);
            return;
        }






    }

    void Update()
    {
        // State 0 clears the animator's Open flag and moves to 1, the only state in which a click
        // is accepted.
        if (state == 0)
        {
            myAnimator.SetBool("Open", false);
            state = 1;
        }
        else if (state == 2)
        {
            SetMove();
        }
        else if (state == 3)
        {
            openParticle.gameObject.SetActive(true);
            state = 4;
        }
        else if (state == 4)
        {
            animatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            // Waits for the RedParket_Open clip to play through once. Then it hides the effects,
            // restores the position and opens the gift panel.
            if (animatorStateInfo.IsName("RedParket_Open") && animatorStateInfo.normalizedTime >= 1)
            {
                state = 0;

                openParticle.gameObject.SetActive(false);
                background.gameObject.SetActive(false);
                trans.anchoredPosition = new Vector2(initPos.x, initPos.y);

                PanelGiftYSQ.OpenPanel(null);
            }
        }
    }
    public void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == gameObject)
        {
            SetOpen();
        }
    }
    /// <summary>
    /// 设置（点击图标之后的方法）
    /// </summary>
    public void SetOpen()
    {
        // Clicks in any other state are ignored, so taps during the move or the effect do nothing.
        if (state == 1)
        {
            state = 2;

            if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_YSQ)
            {
                PanelTeach.self.SetEndTeach(TeachEnum.Teach_YSQ);

            }


            background.gameObject.SetActive(true);

            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Open_ReadPacket);
        }
    }
    /// <summary>
    /// 设置移动方法
    /// </summary>
    private void SetMove()
    {         
        // The tween's completion callback sets state 3 and Open. Update's state-3 branch then
        // shows the particle and moves to state 4.
        trans.DOAnchorPos(new Vector2(partentTrans.anchoredPosition.x, partentTrans.anchoredPosition.y), 0.5f).OnComplete(delegate
        {
            state = 3;
            myAnimator.SetBool("Open", true);
        });
    }

    public AnimatorStateInfo animatorStateInfo;
    

    
    
}
