/*
 * Plays one page of the four-panel comic as a chain of DOTween animations when the page is
 * enabled. Each tween starts the next from its OnComplete. After the last tween, Tool.SetCoroutine
 * is given stayTime and a callback that hides this page and shows nextSiGe. Page 3 instead sets
 * initGame.loadState to 1, so InitGame starts loading.
 */
using UnityEngine;
using DG.Tweening;

public class SiGeMoveAni : MonoBehaviour {
    [Header("需移动物体")]
    public Transform[] MoveObj;
    [CNName("当前页码")]
    public int curPos;
    [CNName("移动时间越小越快")]
    public float moveTime;
    [CNName("停滞时间")]
    public float stayTime;
    [CNName("下一个四格")]
    public GameObject nextSiGe;
    [CNName("游戏初始化脚本")]
    public InitGame initGame;

    private void Awake()
    {
        if (initGame == null)
        {
            // Falls back to the nearest InitGame among the parents when none is assigned; page 3
            // needs it.
            initGame = GetComponentInParent<InitGame>();
        }
    }
    // Use this for initialization
    void Start () {
    }

    void OnEnable () {
        MoveAni();
    }

    private void Update()
    {
    
    }
    private void OnDisable()
    {
        // When the page is hidden, for example by InitGame.BtnBack, this kills the remaining
        // tweens so their OnComplete callbacks do not run, and stops coroutines on this component.
        for (int i = 0; i < MoveObj.Length; i++)
        {
            MoveObj[i].DOKill();
        }
        StopAllCoroutines();
    }







    void MoveAni()
    {
        // Pages 1 and 2 need three MoveObj entries and page 3 needs two. Any other curPos plays
        // nothing, and the comic stops on this page.
        switch (curPos)
        {
            case 1:
                MoveObj[0].DOLocalMoveX(-150, moveTime).SetEase(Ease.OutBack).OnComplete(() => {
                    MoveObj[1].DOLocalMoveY(120, moveTime).SetEase(Ease.OutBack).OnComplete(() => {
                        MoveObj[2].DOScaleX(1, moveTime).SetEase(Ease.OutBounce).OnComplete(() =>
                        {
                            Tool.SetCoroutine(this, () => {
                                gameObject.SetActive(false);
                                nextSiGe.SetActive(true);
                            }, stayTime);
                        });
                    });
                });
                break;
            case 2:
                MoveObj[0].DOLocalMoveX(-220, moveTime).SetEase(Ease.OutBack).OnComplete(() => {
                    MoveObj[1].DOLocalMoveY(-145, moveTime).SetEase(Ease.OutBack).OnComplete(() => {
                        MoveObj[2].DOScale(1, moveTime).OnComplete(() =>
                        {
                            Tool.SetCoroutine(this, () => {
                                gameObject.SetActive(false);
                                nextSiGe.SetActive(true);
                            }, stayTime);
                        });
                    });
                });
                break;
            case 3:
                MoveObj[0].DOLocalMoveX(-265, moveTime).OnComplete(() => {
                    MoveObj[1].DOScale(1, moveTime).SetEase(Ease.OutQuad).OnComplete(() =>
                    {
                        Tool.SetCoroutine(this, () => {
                            gameObject.SetActive(false);
                            initGame.loadState = 1;
                        }, stayTime);
                    });

                });
                break;

        }
    }
}
