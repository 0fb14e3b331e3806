/*
 * Holds the car and driver animators of the BossKingOfTool boss; both follow the integer StateI,
 * matching AniState. On enable, the driver is parented under the car and its rotation cleared. On
 * death, the driver moves under the boss root and turns to 180 degrees around Y over one second,
 * while both play 死亡.
 */
using DG.Tweening;
using UnityEngine;

public class MonsterKingCar : MonoBehaviour
{
    public static MonsterKingCar self;
    [CNName("车的动画控制器")]
    public Animator carAni;
    [CNName("车上司机的动画控制器")]
    public Animator carDriverAni;

    public enum AniState
    {
        行走=0,
        死亡
    }

    // Use this for initialization
    void Awake()
    {
        self = this;
    }

    private void OnEnable()
    {
        carDriverAni.transform.SetParent(transform);
        carDriverAni.transform.localEulerAngles = Vector3.zero;
    }
    public void SetAniState(bool isCar,AniState state)
    {
        
        if (isCar)
        {
            carAni.SetInteger("StateI", (int)state);

        }
        else
        {
            carDriverAni.SetInteger("StateI", (int)state);

        }
    }
    public void SetDead()
    {
        carDriverAni.transform.SetParent(BossKingOfTool.self.transform);
        carDriverAni.transform.DOLocalRotate(new Vector3(0, 180, 0), 1);
        carAni.SetInteger("StateI", 1);
        carDriverAni.SetInteger("StateI", 1);
    }

    
   
}
