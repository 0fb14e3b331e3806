/*
 * On each enable, places this object at disPositionV3 in the player's local space. It then tweens
 * toward addLocalMoveV3 in that space, optionally looping forever or ignoring time scale. The
 * tween is killed on disable.
 */
using UnityEngine;
using DG.Tweening;
public class TornadoMove : MonoBehaviour
{
    Transform thisTF;
    public Vector3 disPositionV3;
    public Vector3 addLocalMoveV3;
    public float time = 1;
    public bool isLoop;
    public bool isUnscaled;
    public LoopType _looptype = LoopType.Yoyo;
    public Ease ease;
    public bool isPlayerSpawn;
    Biont biont;
    void Awake()
    {
        thisTF = transform;
    }

    void OnEnable()
    {
        biont = Player.self;
        // Both points are computed once at enable, so the tween does not follow later player
        // movement.
        thisTF.position = biont.myTF.TransformPoint(disPositionV3);

        var movePos = biont.myTF.TransformPoint(addLocalMoveV3);
        var tempTweener = thisTF.DOMove(movePos, time).SetEase(ease);
        if (isLoop)
        {
            tempTweener.SetLoops(-1, _looptype);
        }
        if (isUnscaled)
        {
            tempTweener.SetUpdate(true);
        }
    }

    void OnDisable()
    {
        thisTF.DOKill();
    }
}
