using UnityEngine;
/// <summary>
/// 变形动画控制脚本
/// </summary>
public class DeformationAnima : MonoBehaviour {

    public GameObject[] formAniObjs;//3中变形动画


	void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// 设置变身形状
    /// </summary>
    /// <param name="index">变形形状代号（0，1，2）</param>
    public void SetDeformationAnima(int index)
    {
        // Negative indexes are not rejected and would throw.
        if (index >= formAniObjs.Length)
        {
            return;
        }
        for (int i = 0; i < formAniObjs.Length; i++)
        {
            formAniObjs[i].SetActive(false);
        }
        formAniObjs[index].SetActive(true);
    }
   
}
/// <summary>
/// 变形类怪物的变化动画播放速度：9/35，1秒播放
/// </summary>
public enum DeformationAniType 
{ 
    ToCar,//变身车
    ToRobot,//变身机甲
    Robot,//机甲
}
