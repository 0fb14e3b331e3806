using UnityEngine;

/// <summary>
/// Static-batches the meshes under this object after a 3f delay instead of at Start.
/// </summary>
public class StaticCombine : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Tool.SetCoroutine(this, () =>
        {
            //合并
            StaticBatchingUtility.Combine(gameObject);
        }, 3f);
	}
}
