/*
 * Steps through timed show, scale and spawn actions while the parent Biont's animator state is
 * Transform, then deactivates its own object. UpdateLogic reads biont.curAnimatorStateInfo from
 * the Biont found in Awake. Each call applies at most one TransformAni step, once normalizedTime
 * reaches that step's aniTime. OnEnable rewinds to the first step, so each activation plays the
 * list again.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class CarTransformRobotAni : MonoBehaviour
{
    [System.Serializable]
    public class TransformAni
    {
        /// <summary>
        /// All transforms in a step are handled in the same call: either shown and optionally
        /// scaled, or used as the prefab to spawn.
        /// </summary>
        public Transform[] objTF;
        public float aniTime;
        public bool beScaleAni = false;//如果缩放物体
        [KV.VisibilityWithBool("beScaleAni", true)]
        public Vector3 initScale;//初始值
        [KV.VisibilityWithBool("beScaleAni", true)]
        public Vector3 endScale;//结束值
        [KV.VisibilityWithBool("beScaleAni", true)]
        public float aniScaleTM;//时长
        [KV.VisibilityWithBool("beScaleAni", true)]
        public bool beScaleEndDispose;//缩放结束是否隐藏

        public bool beCreatObj = false;
        [KV.VisibilityWithBool("beCreatObj", true)]
        public Transform initPosTF;
        [KV.VisibilityWithBool("beCreatObj", true)]
        public Transform createParentTF;
        [KV.VisibilityWithBool("beCreatObj", true)]
        public bool isChangeRotate = false;//是否拷贝当前物体的旋转
    }
    public List<TransformAni> objAniList = null;

    private Biont biont = null;

    /// <summary>
    /// Index of the next step in objAniList; steps are taken in list order.
    /// </summary>
    int aniIndex = 0;

    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    void OnEnable()
    {
        aniIndex = 0;
    }
    public void UpdateLogic()
    {
        if ((aniIndex >= objAniList.Count) || !biont.curAnimatorStateInfo.IsName("Transform"))
        {
            return;
        }
        TransformAni transAni = objAniList[aniIndex];
        // Example: with steps at 0.2 and 0.5 and normalizedTime already at 0.6, this call runs
        // step 0 and the next call runs step 1.
        if (biont.curAnimatorStateInfo.normalizedTime >= transAni.aniTime)
        {
            for (int i = 0; i < transAni.objTF.Length; i++)
            {
                GameObject curObj = null;
                if (!transAni.beCreatObj)//如果不动态生成
                {
                    curObj = transAni.objTF[i].gameObject;
                    // initScale is applied only when scaling is on.
                    if (transAni.beScaleAni)
                    {
                        curObj.transform.localScale = transAni.initScale;//初始值
                    }

                    // Copy of i captured by the completion callback, which runs after the loop has
                    // finished.
                    int ind = i;
                    // The tween is started whenever aniScaleTM is positive, whether or not
                    // beScaleAni is set.
                    if (transAni.aniScaleTM > 0)//如果缩放物体
                    {
                        curObj.transform.DOScale(transAni.endScale, transAni.aniScaleTM).OnComplete(

                            () =>
                            {
                                if (transAni.beScaleEndDispose)
                                {
                                    transAni.objTF[ind].gameObject.SetActive(false);//是否隐藏
                                }
                                    
                            });

                    }

                }
                else//如果动态生成子对象
                {
                    // With isChangeRotate the spawn takes the Biont's current world rotation;
                    // otherwise it uses identity.
                    curObj = Data.self.objectPool.SetSpawn(transAni.objTF[i].gameObject,
                        transAni.initPosTF.position,
                        transAni.isChangeRotate ? Quaternion.Euler(biont.myTF.eulerAngles) : Quaternion.identity
                        , transAni.createParentTF);
                    // Local position and rotation are reset after the pool call, so the final
                    // placement is relative to the spawned object's parent.
                    curObj.transform.localPosition = Vector3.zero;//修正一下坐标
                    curObj.transform.localEulerAngles = Vector3.zero;//修正一下坐标
                }
                if (curObj)
                {
                    curObj.SetActive(true);
                }
            }
            aniIndex++;
        }


        // Checked on every call, so once the list is finished the object deactivates on the same
        // call.
        if (aniIndex >= objAniList.Count)
        {
            this.gameObject.SetActive(false);
        }

    }
}
