/*
 * Spawns pooled projectiles in waves while the object is active. The _Spawns entries are worked
 * through in order: each fires WaveNum waves of SpawnNum objects before the next entry starts.
 * After the last entry, or as soon as the game is won or the relive panel is up, the spawner
 * recycles itself, unless isHideByOther leaves that to other scripts. The entry, wave and timer
 * counters restart on Start and on every later re-enable.
 */
using UnityEngine;
using System;

public class SpawnBullet : MonoBehaviour
{
    public Spawn[] _Spawns;
    [CNName("X轴修正位置", false)]
    public float SpawnRadiusX;
    [CNName("Y轴修正位置", false)]
    public float SpawnRadiusY;
    [CNName("Z轴修正位置", false)]
    public float SpawnRadiusZ;
    private float CurWaveInterval;
    public bool isHideByOther;  //其他脚本隐藏自己

    Transform ThisTF;
    public GameObject[] SpawnObjs = new GameObject[1];

    private int CurSpawnI;
    private int CurSpawnWaveI;
    /// <summary>
    /// OnEnable runs before Start on the first activation, so this flag lets Start do the first
    /// reset and OnEnable handle only the later ones.
    /// </summary>
    private bool isStarted;

    [Serializable]
    public class Spawn
    {
        [CNName("", false)]
        public int WaveNum;
        [CNName("生成倒计时", false)]
        public float WaveInterval;
        [CNName("生成数量", false)]
        public int SpawnNum;
        public Vector3 AddRotateV3;
        public float AddPointForward;
        public Vector3 addPositionV3;
        public Vector3 LocalScaleV3;

        public bool isCtrlMove;
        [KV.VisibilityWithBoolAttribute("isCtrlMove", true)]
        public float MoveSpeed;
        [KV.VisibilityWithBoolAttribute("isCtrlMove", true)]
        public float MoveDistanceZ;

        public float stopDelayTM;
    }

    void Awake()
    {
        ThisTF = this.transform;
    }

    void OnEnable()
    {
        if (isStarted)
        {
            SetInit();
        }
    }

    void Start()
    {
        isStarted = true;
        SetInit();
    }

    private void SetInit()
    {
        CurWaveInterval = 0;

        CurSpawnI = 0;
        CurSpawnWaveI = 0;
    }

    void Update()
    {
        CheckSkillBut();
    }

    void CheckSkillBut()
    {
        // The timer is reloaded after every wave. So the first entry's first wave fires at once,
        // and WaveInterval is the pause before each wave of an entry.
        CurWaveInterval -= Tool.deltaTime;
        if (CurWaveInterval <= 0)
        {
            if (CurSpawnI < _Spawns.Length)
            {
                for (int i = 0; i < _Spawns[CurSpawnI].SpawnNum; i++)
                {
                    Vector3 SpawnPos = ThisTF.position;
                    if (_Spawns[CurSpawnI].addPositionV3 != Vector3.zero)
                    {
                        // TransformDirection rotates the offset but ignores scale, so it is scaled
                        // here by lossyScale.x alone. For example, an offset of (0,0,2) at scale
                        // 0.5 places the spawn one unit along the object's local Z.
                        SpawnPos += ThisTF.TransformDirection(_Spawns[CurSpawnI].addPositionV3 * ThisTF.lossyScale.x);
                    }
                    // The jitter is uniform within ±radius on world axes. A radius of zero or less
                    // turns it off for that axis.
                    if (SpawnRadiusX > 0)
                    {
                        SpawnPos.x += UnityEngine.Random.Range(-SpawnRadiusX, SpawnRadiusX);
                    }
                    if (SpawnRadiusY > 0)
                    {
                        SpawnPos.y += UnityEngine.Random.Range(-SpawnRadiusY, SpawnRadiusY);
                    }
                    if (SpawnRadiusZ > 0)
                    {
                        SpawnPos.z += UnityEngine.Random.Range(-SpawnRadiusZ, SpawnRadiusZ);
                    }

                    if (_Spawns[CurSpawnI].AddPointForward != 0)
                    {
                        SpawnPos += ThisTF.forward * _Spawns[CurSpawnI].AddPointForward;
                    }

                    // Each object picks a random prefab from SpawnObjs. Its rotation is the
                    // spawner's rotation followed by the entry's AddRotateV3 Euler angles.
                    GameObject newObj = Data.self.objectPool.SetSpawn(
                        SpawnObjs[UnityEngine.Random.Range(0, SpawnObjs.Length)],
                        SpawnPos, ThisTF.rotation * Quaternion.Euler(_Spawns[CurSpawnI].AddRotateV3)
                        ).gameObject;

                    // Entries with isCtrlMove need a FollowTSkillBullet component on every prefab
                    // they can pick.
                    if (_Spawns[CurSpawnI].isCtrlMove == true)
                    {
                        newObj.GetComponent<FollowTSkillBullet>().SetCtrolMove(
                            _Spawns[CurSpawnI].MoveSpeed, _Spawns[CurSpawnI].MoveDistanceZ);
                    }

                    // A zero vector keeps whatever scale the pooled object already has.
                    if (_Spawns[CurSpawnI].LocalScaleV3 != Vector3.zero)
                    {
                        newObj.transform.localScale = _Spawns[CurSpawnI].LocalScaleV3;
                    }

                    // Missiles get the entry's stop delay, which T3Missile keeps for its later
                    // launches as well.
                    if (newObj.GetComponent<T3Missile>())
                    {
                        newObj.GetComponent<T3Missile>().SetStopDelayTM(_Spawns[CurSpawnI].stopDelayTM);
                    }
                }

                CurSpawnWaveI++;
                // A WaveNum of zero or less is never matched by the counter, so that entry keeps
                // firing forever.
                if (CurSpawnWaveI == _Spawns[CurSpawnI].WaveNum)
                {
                    CurSpawnI++;
                    CurSpawnWaveI = 0;
                    // After the last entry the timer is not reloaded and stays at zero or below,
                    // so the next frame goes straight to the recycle branch.
                    if (CurSpawnI < _Spawns.Length)
                        CurWaveInterval = _Spawns[CurSpawnI].WaveInterval;
                }
                else
                {
                    CurWaveInterval = _Spawns[CurSpawnI].WaveInterval;
                }
            }
            else
            {
                if (!isHideByOther)
                {
                    Pool.SetRecycleOrDestroy(this.gameObject);
                }
            }
        }

        // This check runs every frame regardless of the wave timer, so a win or the relive panel
        // ends spawning even partway through the sequence.
        if (Data.self.isGameWin || PanelGameRelive.bePanelActive())
        {
            if (!isHideByOther)
            {
                Pool.SetRecycleOrDestroy(this.gameObject);
            }
        }
    }
}
