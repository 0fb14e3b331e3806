/*
 * Shows how many waves remain until the next endless role reward. The treasure panel's ExitPanel
 * triggers it. Update hides the animator's object once its state ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipRewardRole : MonoBehaviour {

    public Animator tipRewardRoleAni;

    public SpriteNumber waveNum;

    public Image roleIMG;
    public Sprite[] rewardRoleIMG;

    private RoleType roleType;
    private int roleI;

    

	// Update is called once per frame
	void Update () 
    {
        if (tipRewardRoleAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            tipRewardRoleAni.gameObject.SetActive(false);
        }	
	}


    /// <summary>
    /// 显示奖励的角色
    /// </summary>
    public void SetShowTipRewardRole()
    {
        int _wave = EndLessModeMgr.Instance.waveNum;
        if (!GameDataSave.BeHas(RoleType.T_Plane,1  ))
        {
            // On even waves 2 to 8, it shows the waves left until 10, so wave 6 shows 4. The tank
            // countdown to 20 on waves 12 to 18 appears only once plane 1 is owned.
            if (_wave == 2 || _wave == 4 || _wave == 6 ||_wave == 8 )
            {
                waveNum.setNumber(10 - _wave);
                gameObject.SetActive(true);
                tipRewardRoleAni.gameObject.SetActive(true);
                roleIMG.sprite = rewardRoleIMG[0];
            }

        }
        else if (!GameDataSave.BeHas(RoleType.T_Tank ,3)  )
        {
            if (_wave == 12 || _wave == 14 || _wave == 16 ||_wave == 18 )
            {
                waveNum.setNumber(20 - _wave);
                gameObject.SetActive(true);
                tipRewardRoleAni.gameObject.SetActive(true);
                roleIMG.sprite = rewardRoleIMG[1];
            }

        }
    }
}
