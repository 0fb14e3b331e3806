/*
 * Keeps a particle system playing during pause by stepping it with real elapsed time when
 * timeScale is zero.
 */
using UnityEngine;
public class DoParticle : MonoBehaviour {
    private ParticleSystem particle;
    float lasttime = 0;
    private void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }
    void OnEnable()
    {
        // Resetting here stops the first paused step from covering time spent disabled.
        lasttime = Time.realtimeSinceStartup;
    }
    void Update()
    {
        if (Time.timeScale == 0) // 粒子的播放是基于deltatime的，所以当timeScale==0的时候，粒子是不会播放的！
        {
            float curtime = Time.realtimeSinceStartup;
            float delTime = curtime - lasttime;
            lasttime = Time.realtimeSinceStartup;
            particle.Simulate(delTime,true,false);
        }
        else
        {
            // Tracking time while unpaused keeps a later pause from simulating this interval.
            lasttime = Time.realtimeSinceStartup;
        }
    }
}
