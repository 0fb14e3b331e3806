/*
 * Deactivates the object once it has tipped over and settled. A jump of more than 0.2 units in one
 * frame marks the start of the fall. After that, the position is sampled every 0.1 s.
 */
using UnityEngine;

public class CheckDownGround : MonoBehaviour
{
    bool isStartDown = false;
    Vector3 recordFirstPosition;
    float recordTime = 0.1f;
    void Start()
    {
        recordFirstPosition = transform.position;
    }


    void Update()
    {
        CheckDown();
    }
    /// <summary>
    /// 判定是否倾倒完成
    /// </summary>
    void CheckDown()
    {
        if (isStartDown == false)
        {
            //判定开始倾倒
            isStartDown = Vector3.Distance(transform.position,recordFirstPosition) > 0.2f ? true:false;
            recordFirstPosition = transform.position;
        }
        else
        {
            recordTime -= Time.deltaTime;
            if (recordTime <= 0)
            {
                recordTime = 0.1f;
                // If the object moved 1 unit or less since the last sample, it counts as settled.
                // Otherwise the sample point moves on and the next check waits another 0.1 s.
                if (Vector3.Distance(transform.position, recordFirstPosition) <= 1)
                {
                    WDebug.WLog("倾倒结束");
                    gameObject.SetActive(false);
                    isStartDown = false;
                }
                else
                {
                    recordFirstPosition = transform.position;
                }
            }
        }
    }
}
