/*
 * Top bar that shows diamond and coin counts and opens the shop or the energy panel. While enabled
 * it listens to Data.self.ItemChangedHandler. showTopData rewrites only the text whose cached
 * count differs from the current item count.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopCompent : MonoBehaviour
{
    public Text diamondTX;
    public Text coinsTX;
    public Text enargyTX;
    public Button diamondBtn;
    public Button coinsBtn;
    public Button enargyBtn;


    //enargy
    private float updateTm = 0.0f;
    private readonly float updateCD = 1f;
    int diamondnum = -1;
    int coinsnum = -1;
    int enargynum = -1;

    void Awake()
    {
        // Listeners are added in Awake, not OnEnable, so disabling and re-enabling the bar does
        // not add duplicate listeners.
        diamondBtn.onClick.AddListener(BtnDiamond);
        coinsBtn.onClick.AddListener(BtnCoins);
        enargyBtn.onClick.AddListener(BtnEnargy);
        showTopData();
    }

    void OnEnable()
    {     
        // Resetting the caches to -1 makes showTopData rewrite both texts on each enable, unless a
        // count is itself -1.
        diamondnum = -1;
        coinsnum = -1;
        enargynum = -1;
        Data.self.ItemChangedHandler += showTopData;
        showTopData();
    }
    void OnDisable()
    {
        // Removes the handler added in OnEnable, so a disabled bar receives no item-change calls.
        Data.self.ItemChangedHandler -= showTopData;
    }


    void Update()
    {
    }
    /// <summary>
    /// Reads the HC and TB item counts and compares each with its cache before writing, so
    /// unchanged counts cost no text update.
    /// </summary>
    public void showTopData()
    {
        // Diamonds and coins match the shop view indexes 1 and 0 below.
        int showDiaNum = LItemManager.Instance.GetItem(EItemType.HC).Count;
        int showCoinsNum = LItemManager.Instance.GetItem(EItemType.TB).Count;
        if (diamondnum != showDiaNum)
        {
            diamondnum = showDiaNum;
            diamondTX.text = showDiaNum.ToString();
            
        }
        if (coinsnum != showCoinsNum)
        {
            coinsnum = showCoinsNum;
            coinsTX.text = showCoinsNum.ToString();
        }

    }
    //buttonFun
    public void BtnDiamond()
    {   
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        PanelGameShop.OpenPanel();
        PanelGameShop.self.ShowViewIndex(1);
    }

    public void BtnCoins()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        PanelGameShop.OpenPanel();
        PanelGameShop.self.ShowViewIndex(0);
    }

    public void BtnEnargy()
    {
        // The energy panel opens only below MAX_NUM; a full bar shows a tip instead.
        if (LItemManager.Instance.GetItem(ItemID.G_Energy).Count < EnargyMgr.self.MAX_NUM)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            PanelHeartTips.OpenPanel();
        }
        else
        {
            UiMgr.self.panelShowTips.ShowWordTips("当前体力已满!");
        }
    }
}
