/*
 * Spring pad that, on the player's first touch, takes control away from the player and sends them
 * along the parent's SpringPath tween. Gravity and player control are suspended while the tween
 * runs and restored in its OnComplete. With isReadyStart the move waits for the player's RushReady
 * state to call readyComplete; otherwise it starts at once, after an optional slow motion.
 */
using DG.Tweening;
using UnityEngine;

public class Spring : MonoBehaviour
{
    Transform thisTF;//记录自己
    Transform movePointTF;//自己移动的地方
    private Tween moveTween;

    SpringPath springPath;
    Vector3 initScale;
    Player player;

    bool isCollider;

    TimeManager timeManager;

    void Awake()
    {
        thisTF = transform;
        initScale = thisTF.localScale;

        if (springPath == null)
        {
            // The SpringPath must be on the direct parent.
            springPath = thisTF.parent.GetComponent<SpringPath>();
        }
        player = null;
        isCollider = false;

        timeManager = GetComponentInParent<TimeManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        // isCollider is never reset, so each spring launches only once.
        if (isCollider || other.gameObject.layer != Data.self.playerLayer) return;
        player = other.GetComponent<Player>();

        //判断是否玩家
        if (player == null) return;

        isCollider = true;

        // Quick bounce: it scales to 1.2 times size in 0.1 s, then back over 0.5 s.
        thisTF.DOScale(initScale * 1.2f, 0.1f).OnComplete(() => { thisTF.DOScale(initScale, 0.5f); });


        player.IsDisControl = true;
        player.thisRigidbody.useGravity = false;
        //清0加速度
        player.thisRigidbody.velocity = Vector3.zero;

        if (springPath.isReadyStart)
        {
            player.SetState(Player.StateEnum.RushReady, false);
            player.readyComplete = SetPlayerMove;
        }
        else
        {
            if (timeManager && timeManager.enabled)
            {
                timeManager.DoSlowmotion();
            }

            SetPlayerMove();
        }
    }

    void SetPlayerMove()
    {
        //改变状态
        player.SetState(Player.StateEnum.Rushing, false);

        // Any running move tween on the player is killed first so two tweens don't drive the
        // position.
        if (player.moveTween != null)
        {
            player.moveTween.Kill();
        }

        //设置路线
        player.moveTween = springPath.SetPathMove(player.myTF).OnWaypointChange(x =>
        {
            // x indexes realPoints, the 11 sampled curve points; the check keeps the index within
            // that array.
            if (x <= springPath.realPoints.Length - 1)
                player.lookQua = Quaternion.LookRotation(springPath.realPoints[x] - player.myTF.position);
        }).OnComplete(() =>
        {
            //完成路线移动时
            player.moveTween = null;
            player.IsDisControl = false;
            player.thisRigidbody.useGravity = true;
            player.myTF.eulerAngles = Vector3.zero;
            player.thisRigidbody.velocity = Vector3.zero;

            // Resets the global time scale, ending any slow motion started above.
            Time.timeScale = 1;

            player.SetState(Player.StateEnum.RushEnd, false);
        });
    }
}
