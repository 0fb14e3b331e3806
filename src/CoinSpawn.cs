/*
 * Coin emitter with a lifetime. On its first update it creates a child MovePoint, moves it along
 * the path with SetPathMove, and spawns a coin at that point every CoinSpawnCd seconds. When the
 * tween completes, the point is destroyed and the emitter drifts backward until lifeTm runs out,
 * then deactivates. It stays registered with FlyShootModel while enabled.
 */
using DG.Tweening;
using UnityEngine;

public class CoinSpawn : PathBase {

    private Transform thisTF;
    public GameObject CoinObj;//生成的金币预制体
    
    public float CoinSpawnCd;//生成间隔时间
    private float curCoinSpawnTime;//下个生成时间

    private Transform movePointTF;

    private Tween moveTween;

    bool isSpawnOver;

    public float moveSpeed;
    public float lifeTm;
    float destoryTm;

    float speed;

    private void Awake()
    {
        thisTF = transform;

    }

    private void OnEnable()
    {
        isSpawnOver = false;
        destoryTm = lifeTm + Tool.time;
        speed = moveSpeed;
        FlyShootModel.self.AddToCoinSpawn(this);
    }

    void Update () {
        // Needs at least two path points, or nothing moves, spawns or expires.
        if (pathPointTFs.Length <= 1)
        {
            return;
        }

        if(Tool.time >= destoryTm)
        {
            gameObject.SetActive(false);
            return;
        }

        if (isSpawnOver)
        {
            thisTF.Translate(Vector3.back * speed * Tool.deltaTime);
        }
        else
        {
            if (moveTween == null)
            {
                movePointTF = new GameObject("MovePoint").transform;
                movePointTF.SetParent(thisTF);
                moveTween = SetPathMove(movePointTF);
                moveTween.OnComplete(() =>
                {
                    Destroy(movePointTF.gameObject);
                    moveTween = null;
                    isSpawnOver = true;
                });
            }
            else if (curCoinSpawnTime <= Tool.time)
            {
                // curCoinSpawnTime starts at 0, so the first coin drops on the frame after the
                // tween is created.
                Data.self.objectPool.SetSpawn(CoinObj, movePointTF.position, Quaternion.identity, thisTF, true);
                curCoinSpawnTime = Tool.time + CoinSpawnCd;
            }
        }
	}

    public void SetDoubleSpeed(float speedAdd)
    {
        // A speedAdd of 2 with moveSpeed 5 gives 10; zero or a negative value restores moveSpeed.
        speed = speedAdd > 0 ? speedAdd * moveSpeed : moveSpeed;
    }

    private void OnDisable()
    {
        FlyShootModel.self.RemoveFromCoinSpawn(this);
    }
}
