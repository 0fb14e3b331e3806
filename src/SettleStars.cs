/*
 * Plays the star-rating reveal on the settle screen. showStars hides all stars and sparkles, then
 * starts one coroutine per earned star with staggered delays. Each star plays its own sound and
 * appears. It shows its sparkle after starsParticleAppearDelayTM and restarts the background light
 * animation after backBGAniDelayTM.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettleStars : MonoBehaviour
{
    /// <summary>
    /// 星星父节点
    /// </summary>
    public Transform[] starsTF;

    /// <summary>
    /// 显示打开宝箱成功特效父节点
    /// </summary>
    public Transform[] particle_stars;

    /// <summary>
    /// 宝箱领取成功时，显示的醒目特效
    /// </summary>
    public ParticleSystem[] starsParticle;

    /// <summary>
    /// 星星背景光效
    /// </summary>
    public Animator backBGAni;

    public float starsDelayNextTM = 0.2f;
    public float starsParticleAppearDelayTM = 0.3f;
    public float backBGAniDelayTM = 0.1f;

    /// <summary>
    /// 关闭界面隐藏所有模块
    /// </summary>
    void hideTransform()
    {
        for (int i = 0; i < starsTF.Length; i++)
        {
            starsTF[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < particle_stars.Length; i++)
        {
            particle_stars[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 展示星星获得情况【1点、2点、3点+无星】
    /// </summary>
    public void showStars(int nums)
    {
        hideTransform();
        // With the default 0.2 step, stars appear at 0.1, 0.3 and 0.5 s. A nums of 0 leaves every
        // star hidden, and a nums above starsTF.Length shows them all.
        float showdelaytime = 0.1f;
        for (int i = 0; i < starsTF.Length; i++)
        {
            if (i < nums)
            {
                StartCoroutine(showStarAni(i, showdelaytime));
                showdelaytime += starsDelayNextTM;
            }
        }
    }

    /// <summary>
    /// 播放星星动画
    /// </summary>
    IEnumerator showStarAni(int index, float delaytime)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Star[index]);
        //------播放星星-----
        starsTF[index].gameObject.SetActive(true);
        StartCoroutine(showParticleStar(index, starsParticleAppearDelayTM));
        // This runs for each star, so the background animation restarts from its beginning (layer
        // -1, normalized time 0) every time a star lands.
        StartCoroutine(showBackBGAni(backBGAniDelayTM));
    }

    /// <summary>
    /// 播放闪烁特效动画
    /// </summary>
    IEnumerator showParticleStar(int index, float delaytime)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        particle_stars[index].gameObject.SetActive(true);
    }
    /// <summary>
    /// 后面背景光效动画
    /// </summary>
    IEnumerator showBackBGAni(float delaytime)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        backBGAni.Play("cg_jiesuan_2", -1, 0);
    }
}
