/*
 * Self-destructing enemy. It shows a countdown through the counts objects with a ticking loop, and
 * when the count goes below zero it blows itself up, hurting the player if within bomdistance on
 * z. Touching the player also hurts them and sends it to death. A second renderer material uses a
 * disappear shader whose _Disappear value is driven from outside, and tornados can't pull it in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Monster2 : Enemy {
    public GameObject[] counts;
    private int len;
    public GameObject bomeffect;
    public float bomdistance;
    public AudioClip daojishiAC;
    public AudioClip bomAC;
    public AudioClip dyingaudio;

    public GameObject deadPreEffect;
    
    [CNName("待改变的渲染器", false)]
    public Renderer render;

    [CNName("红椒贴图", false)]
    public Texture showTexture;
    
    Material sharedMaterials;

    /// <summary>
    /// Builds the shader material once per instance; SubOnEnable resets its value on every reuse.
    /// </summary>
    protected override void SubAwake()
    {
        isMonster2 = true;
        GetShaderMaterial();
    }

    protected override void SubOnEnable()
    {
        SetRenderColor(0);
    }
    
    public void SetCountAngle()
    {
        for (int i = 0; i < counts.Length; i++)
        {
            counts[i].transform.localEulerAngles = new Vector3(0, IsFaceRight?-90:90, 0);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer && !isDead)
        {
            if (other.gameObject.GetComponent<Biont>() != null)
            {
                other.gameObject.GetComponent<Biont>().SetReceiveAttack(GetDamage(), Vector3.zero, false, attackType, attackDizzyTime);
                GoToDead();
            }
        }
    }
    
    /// <summary>
    /// Marked dead first so OnTriggerEnter, which checks isDead, stops dealing contact damage. The
    /// object is deactivated before the range test, but its position is still read for it.
    /// </summary>
    public void BomSelf()
    {
        isDead = true;
        BeInvincible = false;

        Data.self.objectPool.SetSpawn(bomeffect, myTF.position, Quaternion.identity);
        SoundEffectMgr.self.SetPlayEffectAC(bomAC);
        gameObject.SetActive(false);
        if (Player.self && !Player.self.isDead)
        {
            // Only z distance counts; e.g. with bomdistance 3, a player 2.5 units away in z is hit
            // whatever the height gap.
            if (Mathf.Abs(Player.self.myTF.position.z - myTF.position.z) <= bomdistance)
            {
                Player.self.SetReceiveAttack(GetDamage(), Vector3.zero, false, attackType, attackDizzyTime);
            }
        }
    }


    protected override IEnumerator StartDead()
    {
        for (int i = 0; i < _Dead.Length; i++)
        {
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position, Quaternion.identity);
            if (_Dead[i].effectAC != null)
                SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            if (_Dead[i].isShakeCamera)
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }
        // If it died while held in a bubble, the object is hidden only after every death effect
        // has played.
        if (curStateType == StateEnum.BubbleControl)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// index picks the one visible counter; a negative index hides all of them, stops the loop
    /// sound and explodes. The ticking loop starts only when no loop is already playing. An index
    /// at or past counts.Length is out of range.
    /// </summary>
    public void SetCount(int index)
    {
        if (counts.Length <= 0)
        {
            return;
        }
        for (int i = 0; i < counts.Length; i++)
        {
            counts[i].SetActive(false);
        }
        if (index >= 0)
        {
            counts[index].SetActive(true);
            if (SoundEffectMgr.self.loopaudio.isPlaying == false)
            {
                SoundEffectMgr.self.SetPlayloopAC(daojishiAC);
            }
        } else
        {
            SoundEffectMgr.self.SetPlayloopAC(false);
            BomSelf();
        }
    }

    public void SetRenderColor(float count)
    {
        if (render)
        {
            // count is the _Disappear value. ExplodeExplodeMouse raises it from 0 to 11 over the
            // first second of Explode, and SubOnEnable sets it back to 0.
            sharedMaterials.SetFloat("_Disappear", count);
        }
    }
    
    void GetShaderMaterial()
    {
        if (render)
        {
            // Works on the renderer's second material slot, so the renderer needs at least two
            // materials.
            render.materials[1] = new Material(Shader.Find("Unlit/DisappearShader"));
            render.materials[1].shader = Shader.Find("Unlit/DisappearShader");
            render.materials[1].mainTexture = showTexture;
            sharedMaterials = render.materials[1];
        }
    }

    public override bool GetIsCanBeAdsorption (Tornado tornado) {
        return false;
    }
}
