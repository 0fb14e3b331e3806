/*
 * Plays a skill's visual steps in time with its parent Biont's animation. While the parent is in
 * the Skill state (or SkillPre when isSkillPre is set), each frame can start the next step once
 * normalizedTime passes its StartWithAnim. It also hides the current step past HideWithAnim when
 * isAutoHide is set. The object turns itself off when the animation finishes. Disabling hides
 * every step, and enabling restarts from the first.
 */
using System;

using UnityEngine;
using UnityEngine.Events;

public class Skill : MonoBehaviour {
    protected Biont biont;
    public SkillStep[] SkillSteps;
    public bool isStopByFrozen;
    private SkillStep CurSkillStep;
    private int CurSkillStepI;
    [CNName("对玩家的SkillPre动画进行编辑 ")]
    public bool isSkillPre;
    private bool isAllSonHide;

    private void Awake() {
        biont = GetComponentInParent<Biont>();
    }

    private void OnEnable() {
        CurSkillStep = null;
        CurSkillStepI = 0;
    }

    void Update() {
        if (isSkillPre) {
            if (!biont.curAnimatorStateInfo.IsName("SkillPre")) {
                return;
            }
        } else {
            if (!biont.curAnimatorStateInfo.IsName("Skill")) {
                return;
            }
        }

        SetCheckAnimState();
        HideSelf();
    }

    private void SetCheckAnimState() {
        // A frozen parent switches the skill off when isStopByFrozen is set, but the rest of this
        // frame still runs.
        if (isStopByFrozen && biont.curDebuffType == HurtType.Forzen) {
            gameObject.SetActive(false);
        }
        if (CurSkillStep != null && CurSkillStep.isAutoHide && biont.curAnimatorStateInfo.normalizedTime >= CurSkillStep.HideWithAnim) {
            CurSkillStep.skillStepTF.gameObject.SetActive(false);
        }
        // At most one step starts per frame, so steps with close start times appear on successive
        // frames.
        if (CurSkillStepI < SkillSteps.Length && biont.curAnimatorStateInfo.normalizedTime >= SkillSteps[CurSkillStepI].StartWithAnim) {
            CurSkillStep = SkillSteps[CurSkillStepI];
            CurSkillStep.skillStepTF.gameObject.SetActive(true);
            CurSkillStepI++;
        }

    }

    private void HideSelf() {
        for (int i = 0; i < SkillSteps.Length; i++) {
            if (SkillSteps[i].skillStepTF.gameObject.activeSelf) {
                isAllSonHide = false;
                break;
            }
            isAllSonHide = true;
        }
        // On the last step the object waits for every step to hide as well as for the animation to
        // finish. Before that, it turns off as soon as normalizedTime reaches 1.
        if (CurSkillStep == SkillSteps[SkillSteps.Length - 1]) {
            if (isAllSonHide && biont.curAnimatorStateInfo.normalizedTime >= 1) {
                gameObject.SetActive(false);
            }
        }else if(biont.curAnimatorStateInfo.normalizedTime >= 1) {
            gameObject.SetActive(false);
        }
    }

    private void OnDisable() {
        for (int i = 0; i < SkillSteps.Length; i++) {
            SkillSteps[i].skillStepTF.gameObject.SetActive(false);
        }
    }

    [Serializable]
    public class SkillStep {
        [Range(0, 1)]
        public float StartWithAnim;
        [Range(0, 1)]
        public float HideWithAnim;
        public bool isAutoHide;
        public Transform skillStepTF;
    }
}
