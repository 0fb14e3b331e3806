/*
 * Updates the HUD portrait bars each frame from Player: health as curHp over maxHp, and rage as
 * curAngry over the maximum taken from ReadXml's first player entry. OnEnable resets the bars to
 * full health and empty rage.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadIma : MonoBehaviour
{
    public Image headIma;
    public Image curHpIma;
    public Image curAngleIma;

    public Sprite[] headSprite;

    float tempFillAmount;
    private void OnEnable()
    {
        headIma.sprite = headSprite[Data.self.curPlayerI];

        headIma.sprite = headSprite[0];
        curHpIma.fillAmount = 1;
        curAngleIma.fillAmount = 0;
    }
    void Update()
    {
        // The float cast keeps the ratio fractional, so 30 of 120 gives 0.25.
        tempFillAmount = (float)(Player.self.curHp) / (Player.self.maxHp);
        if(tempFillAmount!=curHpIma.fillAmount)
        {
            curHpIma.fillAmount = tempFillAmount;
        }


        // Rage max comes from the XML player table, whose one row (role_1) serves every tank.
        tempFillAmount = (float)Player.self.curAngry / (ReadXml.All_Player_Datas[0].MaxAngle);
        if (tempFillAmount != curAngleIma.fillAmount)
        {
            curAngleIma.fillAmount = tempFillAmount;
        }
    }
}
