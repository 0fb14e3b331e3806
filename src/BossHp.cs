/*
 * Boss health bar drawn as stacked lanes, where MaxHp is the HP of one lane and AllMaxHp the boss
 * total. showBossHp derives the lane count, the top lane's fill and the overall percentage. It
 * swaps the name image when the boss changes or after the panel is re-enabled, and pulses the lane
 * counter whenever the count changes. The panel hides itself once the stored HP reaches zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Boss5  0,    1
/// Boss4   2,    3
/// Boss3    4,   5
/// Boss2  6    7
/// Boss1   8   9
/// </summary>

public class BossHp : MonoBehaviour
{
    public Image bossName;
    public Text hpB;
    public Image hpTop;
    public Image hpBottom;
    public RectTransform hpNum;
    public SpriteNumber hpLanNums;
    public Sprite[] hpImgs;
    /// <summary>
    /// Boss1-Boss5  ，下标对应ChapterBossEnum
    /// </summary>
    public Sprite[] nameImg;
    ChapterBossEnum bossEnum;
    bool showHp;
    int _lannums;
    int rat;
    int curhp;

    private void OnEnable()
    {
        hpBottom.fillAmount = 1;
        hpTop.fillAmount = 1;
        bossName.sprite = nameImg[(int)ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].bossEnum];
        showHp = true;
    }
    private void Update()
    {
        if(curhp<=0)
            gameObject.SetActive(false);
    }
    public void showBossHp(int hp, int MaxHp,int AllMaxHp,ChapterBossEnum bossEnum)
    {
        if (this.bossEnum!=bossEnum||showHp)
        {
            showHp = false;
            this.bossEnum = bossEnum;
            bossName.sprite = nameImg[(int)bossEnum];
        }
        if (MaxHp <= 0||AllMaxHp<=0)
        {
            print("Boss属性有误     maxHP = " + MaxHp + ",      AllMaxHp = " + AllMaxHp);
            return;
        }                
        curhp = hp;
        if (hp <= 0) {
            this.gameObject.SetActive(false);
        } else {
            if ( !this.gameObject.activeSelf ) {
                this.gameObject.SetActive(true);
                bossName.sprite = nameImg[(int)bossEnum];
            }
        }
        // Example: hp 250 with MaxHp 100 gives 3 lanes and rat 50, so a half-filled third-lane
        // sprite sits over a full second-lane sprite.
        int lannums = hp / MaxHp + 1;        
        if (lannums < 1){
            lannums = 1;
        }
        if (_lannums != lannums) {
            hpNum.DOScale(1.2f, 0.2f).OnComplete(() => {
                hpNum.DOScale(1f, 0.2f);
            });
        }
        _lannums = lannums;
        this.gameObject.SetActive(true);
        
        rat = hp % MaxHp * 100 / MaxHp;
        if (rat <= 0) rat = 0;

        int curRate = (int)(hp * 1f / (AllMaxHp) * 100);
        hpB.text = curRate + "%";
        // On an exact multiple of MaxHp, rat is 0 and lannums counts one lane too many. At full
        // health the shown count is lowered by one, so hp 300, MaxHp 100 and AllMaxHp 300 show 3,
        // not 4.
        hpLanNums.setNumber( lannums==1?1: (curRate==100&&rat==0?lannums-1:lannums) );

        if ( lannums == 1) {
            hpBottom.fillAmount = 1f * rat / 100f;
            hpTop.gameObject.SetActive(false);
        } else {
            hpTop.gameObject.SetActive(true);
            hpTop.fillAmount = 1f * rat / 100f;
            hpBottom.fillAmount = 1f;
            hpTop.sprite = getHpSprite(lannums);
            hpBottom.sprite = getHpSprite(lannums-1);
        }       
    }

    Sprite getHpSprite(int nums) {
        nums--;
        // Lane indexes 0 to 3 map directly and higher ones cycle through sprites 3 to 5, e.g.
        // index 4 uses sprite 4, 5 uses 5 and 6 uses 3.
        return hpImgs[nums <= 3 ? nums : ((nums % 3) + 3)];
    }
}
