/*
 * Shows a tank or plane role's star frame, name, level and fight power, and counts the fight
 * number up or down to its new value. showSort sets the target nextfightnum and a per-frame step
 * disfightnum. Update calls showFightAni each frame to move lastfightnum by that step until it
 * reaches the target. If the value rose, a scale pulse plays on the number at the end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UTools;

public class SortCompent : MonoBehaviour
{
    [CNName("显示品质")]
    public Image starLvImg;
    [CNName("显示名称UI")]
    public Text sortNameUI;
    [CNName("显示等级UI")]
    public Text roleLvTX;

    [Header("显示颜色")]
    public Color[] textColor;
    public SpriteNumber fightNum;

    public Transform fightUpAni;
    public Transform fightLineAni;
   
    

    /// <summary>
    /// lastfightnum carries over between showSort calls, so each new role counts from the
    /// previously shown value, not from zero.
    /// </summary>
    int lastfightnum = 0;
    int disfightnum = 0;
    int nextfightnum;
    Tweener tweenfightani;
    bool showfightani;
    void Start()
    {
        if (fightUpAni != null)
        {
            fightUpAni.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        showFightAni();
    }

    public void showSort(RoleType roleType,int roleI)
    {
        // Any roleType other than Tank reads planeProperty. starLv then indexes textColor and
        // Constant's starLvImg, so both arrays must cover every star level.
        RoleProperty role = roleType==RoleType.Tank? RoleCostData.self.tankProperty[roleI] : RoleCostData.self.planeProperty[roleI];
        int role_starlv = role.starLv;
        
        // The name is set only for Tank and T_Plane. Any other role type keeps the previous name
        // text.
        if (roleType == RoleType.Tank)
        {
            sortNameUI.text = Data.self.PlayerPropertys[roleI].Name;
        }
        else if(roleType==RoleType.T_Plane)
        {
            sortNameUI.text = Data.self.FollowCPropertys[roleI].Name;
        }
        sortNameUI.GetComponent<Outline>().effectColor = textColor[role_starlv];
        
      

        string showlv = "等级 " + GameDataSave.GetLevel(roleType, roleI) + "/" + RoleCostData.self.MaxLevel;

        if (starLvImg != null)
        {
            starLvImg.sprite = Constant.self.starLvImg[role_starlv];
        }
        roleLvTX.GetComponent<Outline>().effectColor = textColor[role_starlv];
        roleLvTX.text = showlv;
        //设置是否显示升级动画
        if (GameDataSave.BeHas(roleType,roleI))
        {
            nextfightnum = RoleCostData.self.getRoleFight(roleType, roleI, GameDataSave.GetLevel(roleType, roleI));
        }
        else
        {
            nextfightnum = RoleCostData.self.getRoleFight(roleType, roleI, RoleCostData.self.MaxLevel);
            
        }
        if (nextfightnum>lastfightnum)
        {
            showfightani = true;
            if (fightUpAni != null)
            {
                fightUpAni.gameObject.SetActive(true);
            }           
        }
        else
        {
            showfightani = false;
            if (fightUpAni != null)
            {
                fightUpAni.gameObject.SetActive(false);
            }     
        }

        // Integer step of one fiftieth of the gap. Example: 1000 to 2000 gives a step of 20, so
        // the count takes about 50 frames. A gap under 50 gives a step of 0, which showFightAni
        // resolves by jumping straight to the target.
        disfightnum = (nextfightnum - lastfightnum) / 50;
        // Stops any pulse still running and resets the scale to 1, so a fast role switch cannot
        // leave the number enlarged.
        if (tweenfightani != null)
        {
            tweenfightani.Kill(false);
            tweenfightani = null;
        }
        if (fightNum != null)
        {
            fightNum.transform.localScale = new Vector3(1,1,1);
        }
        if (fightLineAni != null)
        {
            fightLineAni.gameObject.SetActive(true);
            StartCoroutine(showFightLineAni());
        }
      
    }

    /// <summary>
    /// Hides the line effect again 0.5 seconds after showSort turns it on.
    /// </summary>
    IEnumerator showFightLineAni()
    {
        yield return new WaitForSeconds(0.5f);
        fightLineAni.gameObject.SetActive(false);
    }


    void hideTransform()
    {
      
        
    }

    /// <summary>
    /// Traced example: last is 1000, step is 20 and target is 2000. After 49 frames last is 1980.
    /// On frame 50 it reaches 2000, the remaining gap of 0 is under 20, and the value snaps to the
    /// target. A falling value uses a negative step and passes the same test, but plays no pulse.
    /// </summary>
    void showFightAni()
    {
        if (lastfightnum != nextfightnum)
        {
            
            lastfightnum += disfightnum;
            if (Mathf.Abs(nextfightnum - lastfightnum) < Mathf.Abs(disfightnum)||disfightnum==0)
            {
                lastfightnum = nextfightnum;
                if (showfightani&& fightNum!=null)
                {
                    // Four chained scales (1.2, 1, 1.1, 1), each 0.2 seconds long. Each stage is
                    // stored in tweenfightani so showSort can kill whichever stage is currently
                    // running.
                    tweenfightani = fightNum.transform.DOScale(1.2f, 0.2f).OnComplete(()=> {
                        tweenfightani = fightNum.transform.DOScale(1f, 0.2f).OnComplete(()=> {
                            tweenfightani = fightNum.transform.DOScale(1.1f, 0.2f).OnComplete(()=>{
                                tweenfightani = fightNum.transform.DOScale(1f, 0.2f).OnComplete(()=> { });
                            });
                        });
                    });
                }    
            }
            if (fightNum != null)
            {
                fightNum.setNumber(lastfightnum);
            }
        }
    }

}
