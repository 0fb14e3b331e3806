/*
 * Records a pooled instance's container and restores its original scale each time it is disabled.
 */
using UnityEngine;

public class PoolSign : MonoBehaviour
{
    public Transform spawnParentTF;//父物体
    Vector3 localScale = new Vector3();
    void Awake()
    {
        localScale = transform.localScale;
    }
    void OnDisable()
    {
        transform.localScale = localScale;
    }
}
