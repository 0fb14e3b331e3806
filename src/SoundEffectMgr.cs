/*
 * Keeps one audio hub across scene loads with four AudioSources (background, effects, speech,
 * loop) and inspector clip fields that other scripts pass back in. One-shot effects go through
 * SetPlayEffectAC, which sends clips found in the tank or plane voice arrays to the speech source,
 * where a new line stops the current one instead of overlapping. Volume setters write straight to
 * the sources, and the all-on and all-off pair sets the flag and every volume to 1 or 0.
 */
using UnityEngine;

public class SoundEffectMgr : MonoBehaviour {

    public static SoundEffectMgr self;

    [System.NonSerialized]
    public bool beAllSoundPlay;      // 是否所有声音开启
    public AudioSource bgAS;         // 背景声
    public AudioSource effectAS;     // 效果声
    public AudioSource speakAS;      // 说话声
    public AudioSource loopaudio;    // 循环声

    [Header("背景声音")]
    public AudioClip M_BG_Menu;                         // 主菜单背景声
    public AudioClip M_BG_Try;                          // 试用界面背景声
    public AudioClip m_BG_Sky;                          // 天空背景声
    public AudioClip M_BG_SkyBoss;                      // 天空Boss背景声

    [Header("系统按钮声音")]
    public AudioClip E_Btn_Back;                         // 点击挑战返回按钮 4400_开始挑战返回
    public AudioClip E_Btn_Click;                        // 点击按钮 3016_点击按钮
    public AudioClip E_Btn_Start;                        // 挑战界面点击开始按钮 4500_点击开始挑战

    [Header("其他系统声音")]
    public AudioClip E_Open_ReadPacket;                  // 打开系统礼包 3018_打开开始礼包
    public AudioClip E_logo;                             // 启动界面logo音效 5501_logo声
    public AudioClip E_UpLV_Down;                        // 角色升级界面下降音效 6200_升级-数字下降
    public AudioClip E_UpLV_Ani;                         // 角色升级动画花瓣飞舞文字音 6204_升级庆祝文字音.mp3
    public AudioClip[] E_UI_Tank;                        // 坦克语音
    public AudioClip[] E_UI_TankCar;                     // 坦克车辆模式语音
    public AudioClip[] E_UI_Plane;                       // 飞机语音
    public AudioClip[] E_UI_PlaneAir;                    // 飞机机甲模式语音
    public AudioClip[] E_Settle_Star;                    // 结算获取星星声音
    public AudioClip[] E_Pass_Level;                     // 过关语音

    public AudioClip E_Settle_Fail;                      // 结算失败音效        4501_结算失败
    public AudioClip E_Settle_Success;                   // 结算胜利音效        4511_结算胜利音效
    public AudioClip E_Login_Get;                        // 每日登陆领取奖励音效 4303_每日登陆领取奖励-飞出去后白泡爆
    public AudioClip E_Luckey_Get;                       // 幸运转盘领取奖励音效 4304_幸运转盘领取奖励
    public AudioClip E_Role1_5;                          // 坦克1-5级语音
    public AudioClip E_TargetApp;                        // 截屏目标出现提示    9104_截图任务出现
    public AudioClip E_FlyToSky;                         // 飞机来到天空音效 9102_飞机来到天空
    public AudioClip E_SkyBossWarn;                      // 天空Boss警报提示  4502_天空Boss警报
    public AudioClip E_Tank6DuoJiao;                     // 坦克6多用角音效 2915_坦克六个模式一起
    public AudioClip E_FlySkillCome;                     // 飞机天空拿道具音效 9101_天空拿道具
    public AudioClip E_TransformCar;                     // 变成车辆形态语音 9105_天空变车音效
    public AudioClip E_TransformRobot;                   // 变成机甲形态语音 9106_天空变机甲
    public AudioClip E_LotteryGet;                       // 抽奖券领取奖励音效 4303_每日登陆领取奖励-飞出去后白泡爆
    public AudioClip E_T5_Try;                           // 角色试用5级语音
    public AudioClip E_T5_Hand;                          // 角色试用5级手臂语音
    public AudioClip E_T5_Foot;                          // 角色试用5级脚部语音

    public AudioClip[] E_EndlessSuccess;        // 无尽模式开始声音
    public AudioClip E_TreasureOpen;            // 打开宝箱声音
    public AudioClip E_Score;                   // 结算积分声音
    public AudioClip E_Repair;                  // 维修声音
    public AudioClip E_BuyChange;               // 购买金币声音


    void Awake()
    {
        self = this;
        // The object survives scene loads, so self keeps pointing at it after a scene change.
        DontDestroyOnLoad(gameObject);
    }

    #region 声音开关按钮
    public void SetAllSoundPlay()
    {
        beAllSoundPlay = true;
        SetBgAudioVolume(1);
        SetEffectAudioVolume(1);
        SetSpeakAudioVolume(1);
    }

    public void SetAllSoundStop() //所有声音关闭
    {
        beAllSoundPlay = false;
        SetBgAudioVolume(0);
        SetEffectAudioVolume(0);
        SetSpeakAudioVolume(0);
    }
    #endregion


    #region 音频AudioClip公用方法
    /// <summary>
    /// A null clip is ignored; role voice clips go to the speech source and the rest play as
    /// one-shots, which can overlap.
    /// </summary>
    public void SetPlayEffectAC(AudioClip audioClip)
    {
        if (audioClip == null)
        {
            return;
        }
        if (beRoleAudio(audioClip)) {
            SetPlaySpeakAC(audioClip);
        } else {
            effectAS.PlayOneShot(audioClip);
        }
    }

    /// <summary>
    /// The volume is passed to PlayOneShot only for ordinary effects; a voice clip rerouted to
    /// speech plays at the speech source's own volume.
    /// </summary>
    public void SetPlayEffectAC(AudioClip audioClip, float volume)
    {
        if (beRoleAudio(audioClip)) {
            SetPlaySpeakAC(audioClip);
        } else {
            effectAS.PlayOneShot(audioClip, volume);
        }
    }

    /// <summary>
    /// Stopping before swapping the clip makes a new line cut off the one already playing.
    /// </summary>
    public void SetPlaySpeakAC(AudioClip audioClip) {
        speakAS.Stop();
        speakAS.clip = audioClip;
        speakAS.Play();
    }

    public void SetStopSpeakAC () {
        speakAS.Stop();
    }

    /// <summary>
    /// Replaces the loop source's clip and restarts it; the bool overload below resumes or stops
    /// whatever clip is already set.
    /// </summary>
    public void SetPlayloopAC(AudioClip audioClip)
    {
        loopaudio.clip = audioClip;
        loopaudio.Play();
    }

    public void SetPlayloopAC(bool isPlay)
    {
        if (isPlay) {
            loopaudio.Play();
        } else {
            loopaudio.Stop();
        }
    }

    /// <summary>
    /// Replaces the background clip and restarts it from the start, even if the same clip was
    /// playing.
    /// </summary>
    public void SetPlayBgAC(AudioClip audioClip)
    {
        bgAS.clip = audioClip;
        bgAS.Play();
    }

    /// <summary>
    /// 设置背景音大小
    /// </summary>
    /// <param name="volume"></param>
    public void SetBgAudioVolume(float volume) {
        bgAS.volume = volume;
    }

    /// <summary>
    /// 设置语音声道
    /// </summary>
    public void SetSpeakAudioVolume(float volume) {
        loopaudio.volume = volume;
        speakAS.volume = volume;
    }

    /// <summary>
    /// 设置效果音大小
    /// </summary>
    /// <param name="volume"></param>
    public void SetEffectAudioVolume(float volume) {
        effectAS.volume = volume;
    }

    public void SetLoopAudioStop() {
        loopaudio.Stop();
    }
    #endregion

    #region 是不是坦克和飞机的角色语音说话
    /// <summary>
    /// Compares references against E_UI_Tank and E_UI_Plane only; clips in E_UI_TankCar or
    /// E_UI_PlaneAir are not matched and play as ordinary effects.
    /// </summary>
    bool beRoleAudio(AudioClip audioClip) {
        for (int i = 0; i < E_UI_Tank.Length; i++) {
            if (audioClip == E_UI_Tank[i]) {
                return true;
            }
        }
        for (int i = 0; i < E_UI_Plane.Length; i++) {
            if (audioClip == E_UI_Plane[i]) {
                return true;
            }
        }

        return false;
    }
    #endregion
}
