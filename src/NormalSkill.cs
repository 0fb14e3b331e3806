using UnityEngine;

/// <summary>
/// 普通技能. The Attack state behaviours switch it on, scale the animator by SkillAnimSpeed and take it turning
/// itself off as the end of the attack; the owner's skillCd is the wait before its next attack. It runs only
/// while its owner's GetIsCanUpdate() says the "Attack"+curAttackI clip is playing, so the clip left behind by
/// the state change does not end it at once. Steps switch on as that clip passes each StartWithAnim point, as in
/// Skill.
/// </summary>
public class NormalSkill : MonoBehaviour
{
    [CNName("技能动画速度(按动画进度)")]
    public AnimationCurve SkillAnimSpeed = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
    [CNName("技能冷却时间")]
    public float skillCd;
    public Skill.SkillStep[] SkillSteps = new Skill.SkillStep[0];

    private Biont biont;
    private int curSkillStepI;

    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    void OnEnable()
    {
        curSkillStepI = 0;
    }

    void Update()
    {
        if (biont == null || !biont.GetIsCanUpdate())
        {
            return;
        }
        float aniTime = biont.curAnimatorStateInfo.normalizedTime;
        bool isAllSonHide = true;
        for (int i = 0; i < curSkillStepI; i++)
        {
            if (SkillSteps[i].isAutoHide && aniTime >= SkillSteps[i].HideWithAnim)
            {
                SkillSteps[i].skillStepTF.gameObject.SetActive(false);
            }
            if (SkillSteps[i].skillStepTF.gameObject.activeSelf)
            {
                isAllSonHide = false;
            }
        }
        if (curSkillStepI < SkillSteps.Length && aniTime >= SkillSteps[curSkillStepI].StartWithAnim)
        {
            SkillSteps[curSkillStepI].skillStepTF.gameObject.SetActive(true);
            curSkillStepI++;
            isAllSonHide = false;
        }
        // After the last step it waits for every step to hide itself, as Skill does.
        if (aniTime >= 1 && (curSkillStepI < SkillSteps.Length || isAllSonHide))
        {
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            SkillSteps[i].skillStepTF.gameObject.SetActive(false);
        }
    }
}
