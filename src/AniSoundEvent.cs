/*
 * Passes the audio clip from an animation event to the shared sound effect manager, and plays
 * nothing when no manager exists.
 */
using UnityEngine;

public class AniSoundEvent : MonoBehaviour
{

    /// <summary>
    /// 提供动画播放音效调用事件
    /// </summary>
    /// <param name="audioClip">音频AudioClip</param>
    public void EventPoint(AudioClip audioClip)
    {
        if (SoundEffectMgr.self != null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(audioClip);
        }
    }
}
