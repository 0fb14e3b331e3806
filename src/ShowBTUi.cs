/*
 * On every enable, shows one of two transform sets depending on AldeniaManager.ShowBtUI: KS_UITF
 * when it is true, YG_UITF otherwise. If isNeedMonth is set and the month gift check passes, it
 * returns early and hides nothing. Null entries are skipped.
 */
using UnityEngine;
public class ShowBTUi : MonoBehaviour {

	public Transform[] YG_UITF;
	public Transform[] KS_UITF;


    [CNName("是否需要包月礼包判断", false)]
    public bool isNeedMonth;
    [KV.VisibilityWithBool("isNeedMonth", true)]
    public int chargeID;
    void Awake () {
	}

	void OnEnable(){
		ShowBtnUI();
	}
	/// <summary>
	/// 按钮管理
	/// </summary>
	bool isKuanSong = false;


    public bool isForBag = false;
	public void ShowBtnUI(){
        if (isNeedMonth && AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(chargeID))
        {
            return;
        }
		HideTransform();
		isKuanSong = AldeniaManager.GetInstance.ShowBtUI;
        // For bag use, special users switch to the YG set unless the channel forces validation;
        // because && binds tighter than ||, isSimulateSpecialUser alone is also enough.
        if (isForBag && isKuanSong)
        {
            if (!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser() || Data.self.isSimulateSpecialUser)
            {
                isKuanSong = false;
            }
        }

		if(!isKuanSong){
			for(int i = 0; i < YG_UITF.Length; i ++){
				if(YG_UITF[i]){
					YG_UITF[i].gameObject.SetActive(true);
				}
			}
		}else{
			for(int i = 0; i < KS_UITF.Length; i ++){
				if(KS_UITF[i]){
					KS_UITF[i].gameObject.SetActive(true);
				}
			}
		}
	}
	void HideTransform(){
		for(int i = 0; i < YG_UITF.Length; i ++){
			if(YG_UITF[i]){
				YG_UITF[i].gameObject.SetActive(false);
			}
		}
		for(int i = 0; i < KS_UITF.Length; i ++){
			if(KS_UITF[i]){
				KS_UITF[i].gameObject.SetActive(false);
			}
		}
	}

}
