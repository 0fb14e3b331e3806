/*
 * Holds the 3D models for every partner ID, created once, kept across scene loads and reached
 * through the read-only static self. Awake deactivates the object, loads the ID list and creates
 * one model per ID in the same order. As long as partnerObjList starts empty, partnerObjList[i] is
 * the model for partnerIDList[i]. Each time the scene is switched on, models of owned partners are
 * shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 小伙伴模型创建
/// </summary>
public class PartnerPort : MonoBehaviour
{
    #region 变量定义
    private static PartnerPort Self;


    [CNName("生成小伙伴的父类")]
    public Transform partnerParents;

    [CNName("小伙伴模型列表")]
    public List<GameObject> partnerObjList;

    private List<int> partnerIDList = new List<int>();

    #endregion


    #region Unity监听

    public static PartnerPort self
    {
        get
        {
            return Self;
        }
    }

    void Awake()
    {
        Self = this;
        // The object starts hidden, so OnEnable and its ShowPartner call run only once
        // SetPartnerScene(true) activates it.
        gameObject.SetActive(false);
        partnerIDList = MyDataSup.GetPartnerIDList(UDataSupport.Instance);
        InitPartnerMod();
        DontDestroyOnLoad(gameObject);
    }
    void OnEnable()
    {
        ShowPartner();
    }
    #endregion


    #region 函数说明

    /// <summary>
    /// 设置显示
    /// </summary>
    public void SetPartnerScene(bool isOpen)
    {
        gameObject.SetActive(isOpen);
    }

    /// <summary>
    /// 初始化小伙伴MOD
    /// </summary>
    private void InitPartnerMod()
    {
        for (int i = 0; i < partnerIDList.Count; i++)
        {
            CreatPartnerMod(partnerIDList[i]);
        }

    }

    public void CreatPartnerMod(int partnerID)
    {
        // The prefab path is "UIPrefabs/" plus the model name stored for the ID.
        GameObject partner = Instantiate(Resources.Load("UIPrefabs/" + MyDataSup.GetPartnerMod(UDataSupport.Instance, partnerID))) as GameObject;
        partner.transform.SetParent(partnerParents);
        partner.GetComponent<Partner>().InitPartnerData(partnerID);
        partnerObjList.Add(partner);
    }

    private void ShowPartner()
    {
        for (int i = 0; i < partnerIDList.Count; i++)
        {
            // Only activates models. Models of partners that are not owned are never hidden here.
            if (MyDataSup.IsGetThisPartenr(UDataSupport.Instance, partnerIDList[i]))
            {
                //监听显示的ID然后显示出该模型
                partnerObjList[i].SetActive(true);
            }

        }
    }

    /// <summary>
    /// An ID absent from partnerIDList gives IndexOf -1, and the list indexer then throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void ShowPartner(int partnerId)
    {
        //监听显示的ID然后显示出该模型
        partnerObjList[partnerIDList.IndexOf(partnerId)].SetActive(true);
    }

    #endregion


}
