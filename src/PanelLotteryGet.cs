/*
 * Shows a lottery reward popup. The caller sets the item sprite and count, and the panel registers
 * with UiDepth when enabled. It reveals its reward animation after rewardGetAniDelay and hides
 * itself 2 seconds after opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLotteryGet : MonoBehaviour
{
    public static PanelLotteryGet self;
    public static string panelName = "PanelLotteryGet";

    public Image rewardItemIMG;
    public Text rewardNumTX;
    public GameObject rewardGetAni;
    public float rewardGetAniDelay;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf) return false;
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelLotteryGet>();
            }
        }
        self.gameObject.SetActive(true);
    }

    public void SetRewardItem(ItemEnum rewardI, int rewardN)
    {
        if (rewardItemIMG)
        {
            rewardItemIMG.sprite = Constant.getItemImg((int)rewardI);
        }
        if (rewardNumTX)
        {
            // A count of 5 displays "X5"; missing UI references are skipped.
            rewardNumTX.text = "X" + rewardN;
        }
    }

    void Awake()
    {
        self = this;
    }

    private void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        StartCoroutine(DelayShow());
        // The animation is hidden at each enable so the delayed coroutine can show it again on
        // every opening.
        rewardGetAni.SetActive(false);
        StartCoroutine(DelayGetAni());
    }

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
    }

    System.Collections.IEnumerator DelayShow()
    {
        // Both delays use Data.self.GameDelayTime; deactivating the panel stops these coroutines.
        yield return StartCoroutine(Data.self.GameDelayTime(2));
        gameObject.SetActive(false);
    }

    System.Collections.IEnumerator DelayGetAni()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(rewardGetAniDelay));
        rewardGetAni.SetActive(true);
    }
}
