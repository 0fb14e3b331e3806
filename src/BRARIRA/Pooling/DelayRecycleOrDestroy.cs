/*
 * Recycles or destroys its own object through Pool once delayTime seconds have passed since it was
 * last enabled.
 */
using UnityEngine;
namespace BRARIRA.Pooling
{
    public class DelayRecycleOrDestroy : MonoBehaviour
    {
        public float delayTime;
        float curDelayTime = 0;
        void OnEnable() {
            curDelayTime = delayTime + Time.time;
        }

        void Update()
        {
            if (curDelayTime <= Time.time)
            {
                Pool.SetRecycleOrDestroy(this.gameObject);
            }
        }
    }
}
