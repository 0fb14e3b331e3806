/*
 * Lays out the gift-pack list. On each enable it sorts the fixed item ids in buyItemIds into UI
 * slots, putting packs that can still be bought at the front and bought ones at the back. Each
 * slot shows the pack's payment-config price or a special price frame. Prices are fetched once in
 * Awake into payItems, parallel to buyItemIds. A click maps the button back to its slot, and
 * BtnBuy reads that slot's item id from curSdkId, which ShowDetials fills. Both the direct charge
 * and the gift panels end by calling ShowDetials again, so the layout reflects the new purchase.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 礼包滑动界面
/// </summary>
public class GiftScrollView : MonoBehaviour
{
    /// <summary>
    /// itemID排序
    /// </summary>
    private int[] buyItemIds = new int[] { 45, 46, 6, 7, 48, 56, 47 };

    /// <summary>
    /// 显示或隐藏时需要保证btnBuyTF、alreadyBuyTF、itemImgSprs一一对应
    /// </summary>
    public Texture[] itemImgSprs;
    /// <summary>
    /// itemIDs对应的显示icon
    /// </summary>
    public RawImage[] itemImgs;
    /// <summary>
    /// 购买按钮
    /// </summary>
    public Button[] btnBuyTF;

    /// <summary>
    /// 已购买界面显示
    /// </summary>
    public Transform[] alreadyBuyTF;

    public SpriteNumber[] priceNum;

    /// <summary>
    /// 礼包相框特效的显示和摆放位置
    /// </summary>
    public Transform specialpriceTF;

    /// <summary>
    /// 礼包列表UI
    /// </summary>
    [Header("礼包UI列表")]
    public GameObject[] columns;

    // sdk里提供的价格
    private LPayItem[] payItems;

    /// <summary>
    /// Local position of specialpriceTF, captured in Awake before ShowDetials can reparent it under
    /// a button. It is reused so the frame sits at the same offset inside whichever button it
    /// joins.
    /// </summary>
    private Vector3 initPos;

    private Vector3 initPosLhq;

    /// <summary>
    /// 联合起义礼包相框特效的显示和摆放位置
    /// </summary>
    public Transform specialLhqPriceTF;

    // 维护每个显示，对应哪个sdkId,原始buyItemIds的下标，和是否是购买状态(0=未购买，1=已购买)
    private int[][] curSdkId = new int[9][];

    void Awake()
    {
        for (int i = 0; i < btnBuyTF.Length; i++)
        {
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }
        initPos = new Vector3(specialpriceTF.localPosition.x, specialpriceTF.localPosition.y, specialpriceTF.localPosition.z);

        initPosLhq = new Vector3(specialLhqPriceTF.localPosition.x, specialLhqPriceTF.localPosition.y, specialLhqPriceTF.localPosition.z);
        // One price lookup per id with quantity 1; entry i matches buyItemIds[i].
        payItems = new LPayItem[buyItemIds.Length];
        for (int i = 0; i < buyItemIds.Length; i++)
        {
            payItems[i] = PaymentConfig.GetPayConfigItem(buyItemIds[i], 1, DealPayReason.BUY);
        }
    }

    void OnEnable()
    {
        ShowDetials();
    }

    private void ShowDetials()
    {
        ShowColumns();

        // Slot that item 56 ends up in, used at the end to hide its column. It stays 0 only if 56
        // is absent from buyItemIds.
        int specialIndex = 0;
        // 为显示填充信息
        int index1 = 0;
        // index1 fills slots upward from 0 with packs still for sale, and index2 fills downward
        // from the last slot with bought ones. Example: if only item 6 is bought, 45, 46, 7, 48,
        // 56 and 47 go to slots 0–5 and item 6 goes to slot 6.
        int index2 = buyItemIds.Length - 1;
        for (int i = 0; i < buyItemIds.Length; i++)
        {
            int itemId = buyItemIds[i];
            bool isCanBuy = false;
            // Each id has its own bought flag or check, and 47 is always buyable. Any id not
            // listed here keeps isCanBuy false and is treated as bought.
            if(itemId == 45)
            {
                isCanBuy = !PanelGiftRole1CJ.CheckBuy();
            }else if(itemId == 46)
            {
                isCanBuy = !PanelGiftRole2WD.CheckBuy();
            }else if(itemId == 6)
            {
                isCanBuy = !PanelVip.beBuyVip1;
            }
            else if (itemId == 7)
            {
                isCanBuy = !PanelVip.beBuyVip2;
            }
            else if (itemId == 48)
            {
                isCanBuy = !PanelGiftQGLW.beBuyGiftQGLW;
            }
            else if (itemId == 47)
            {
                isCanBuy = true;
            }
            else if (itemId == 56)
            {
                isCanBuy = !PanelGiftLHQ.beBuyGiftLHQ;
            }
            if (isCanBuy)
            {
                int[] sdk = new int[2];
                itemImgs[index1].texture = itemImgSprs[i];
                if (itemId == 56)
                {
                    specialIndex = index1;
                }
                sdk[0] = itemId;
                // A second entry of 0 marks the slot as still for sale; BtnBuy returns early when
                // it is 1.
                sdk[1] = 0;
                btnBuyTF[index1].gameObject.SetActive(true);
                alreadyBuyTF[index1].gameObject.SetActive(false);
                curSdkId[index1] = sdk;

                float price = payItems[i].priceInRMB;


                // Items 48 and 56 have a decorative price frame. When the price is under 1, the
                // frame goes under this slot's button and the number is hidden, because the int
                // cast would show 0.5 as 0.
                if (itemId == 48)
                {
                    if (price < 1f)
                    {
                        specialpriceTF.gameObject.SetActive(true);
                        // SetParent keeps the world position by default, so localPosition is reset
                        // right after to put the frame at its saved offset inside the button.
                        specialpriceTF.SetParent(btnBuyTF[index1].transform);
                        specialpriceTF.localPosition = new Vector3(initPos.x, initPos.y, initPos.z);
                        priceNum[index1].gameObject.SetActive(false);

                    }
                    else
                    {
                        specialpriceTF.gameObject.SetActive(false);
                        priceNum[index1].setNumber((int)price);
                        priceNum[index1].gameObject.SetActive(true);
                    }
                }
                else if (itemId == 56)
                {
                    if (price < 1f)
                    {
                        specialLhqPriceTF.gameObject.SetActive(true);
                        specialLhqPriceTF.SetParent(btnBuyTF[index1].transform);
                        specialLhqPriceTF.localPosition = new Vector3(initPosLhq.x, initPosLhq.y, initPosLhq.z);
                        priceNum[index1].gameObject.SetActive(false);

                    }
                    else
                    {
                        specialLhqPriceTF.gameObject.SetActive(false);
                        priceNum[index1].setNumber((int)price);
                        priceNum[index1].gameObject.SetActive(true);
                    }
                }
                else
                {
                    priceNum[index1].setNumber((int)price);
                    priceNum[index1].gameObject.SetActive(true);
                }
                
                index1++;
            }
            else
            {
                int[] sdk = new int[2];
                itemImgs[index2].texture = itemImgSprs[i];
                if (itemId == 56)
                {
                    specialIndex = index2;
                }
                sdk[0] = itemId;
                sdk[1] = 1;
                btnBuyTF[index2].gameObject.SetActive(false);
                alreadyBuyTF[index2].gameObject.SetActive(true);
                curSdkId[index1] = sdk;
                index2--;
            }
        }

        // 礼包已被购买的，不显示礼包相框特效
        if (PanelGiftQGLW.beBuyGiftQGLW)
        {
            // The loop only touches the frames on the for-sale branch, so a frame placed in an
            // earlier pass would stay visible after its pack is bought without these checks.
            specialpriceTF.gameObject.SetActive(false);
        }
        if (PanelGiftLHQ.beBuyGiftLHQ)
        {
            specialLhqPriceTF.gameObject.SetActive(false);
        }

        // Hides the whole column holding item 56. ShowColumns at the top of ShowDetials
        // reactivates it on the next pass.
        if (!AldeniaManager.GetInstance.isCanShow001)
        {
            columns[specialIndex].SetActive(false);
        }
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        for (int i = 0; i < btnBuyTF.Length; i++)
        {
            if (go.gameObject == btnBuyTF[i].gameObject)
            {
                BtnBuy(i);
                return;
            }
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void BtnBuy(int index)
    {
        // Ignores clicks on slots flagged as bought.
        if (curSdkId[index][1] == 1)
            return;
        int itemId = curSdkId[index][0];
        if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser())
                || Data.self.isSimulateSpecialUser)
        {
            ShowGift(itemId);
        }
        else
        {
            // The third argument here is the item id, unlike the fixed 1 and 2 passed by the
            // diamond and gold views.
            Payment.GetInstance.CallBuyItemCharge(itemId, (payResult, num, payType) =>
            {
                // The gift contents are granted through PaymentConfig.GetItemGift and the list is
                // rebuilt only on a success code. Any other result leaves the view unchanged.
                if (payResult.code == PayResultCode.SUCCESS)
                {
                    PaymentConfig.GetItemGift(itemId);
                    ShowDetials();
                }
            }, itemId);
        }

    }

    /// <summary>
    /// 展示礼包列表UI
    /// </summary>
    private void ShowColumns()
    {
        for (int i = 0; i < columns.Length; i++)
        {
            columns[i].SetActive(true);
        }
    }

    /// <summary>
    /// 展示礼包界面
    /// </summary>
    /// <param name="itemId"></param>
    private void ShowGift(int itemId)
    {
        // Each known id opens its own gift panel with a callback that rebuilds the list; any other
        // id does nothing.
        switch (itemId)
        {
            case 45:
                PanelGiftRole1CJ.OpenPanel(false, delegate
                {
                    ShowDetials();
                });
                break;
            case 46:
                PanelGiftRole2WD.OpenPanel(false, delegate
                {
                    ShowDetials();
                });
                break;
            case 6:
                PanelVip_Gold.OpenPanel(false, delegate
                {
                    ShowDetials();
                });
                break;
            case 7:
                PanelVip_Diamond.OpenPanel(false, delegate
                {
                    ShowDetials();
                });
                break;
            case 48:
                PanelGiftQGLW.OpenPanel(delegate
                {
                    ShowDetials();
                });
                break;
            case 56:
                PanelGiftLHQ.OpenPanel(delegate
                {
                    ShowDetials();
                });
                break;
            case 47:
                PanelGiftYSQ.OpenPanel(delegate
                {
                    ShowDetials();
                });
                break;
            default:
                break;
        }
    }
}
