/*
 * Counts removeTime down by the frame delta. At zero it hides or recycles TargetObj, or this
 * object when TargetObj is null, and then restarts the countdown.
 */
using UnityEngine;

public class ParticleAutoHideOrDesByTime : MonoBehaviour
{
    public GameObject TargetObj;
    public bool isOnlyHide;
    [CNName("隐藏或销毁的时间")]
    public float removeTime;
    float recordTime = 0;
    void Awake()
    {
        // The countdown is reset only here and on expiry, not on enable, so an object disabled
        // from outside mid-countdown resumes with its leftover time.
        recordTime = removeTime;
    }
    void OnEnable()
    {

    }
    public void Update()
    {
        recordTime -= Time.deltaTime;
        if (recordTime <= 0)
        {
            recordTime = removeTime;
            if (isOnlyHide)
            {
                if (TargetObj == null)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    TargetObj.SetActive(false);
                }
            }
            else
            {
                if (TargetObj == null)
                {
                    Pool.SetRecycleOrDestroy(gameObject);
                }
                else
                    Pool.SetRecycleOrDestroy(TargetObj);
            }
        }
    }
}
