using UnityEngine;

public class ExplodeExplodeMouse : StateMachineBehaviour {

	private Monster2 target;
	
	private float curTime;
	
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster2>();   
        }
        // The enemy stays invincible while its explode clip plays, and BomSelf clears this.
        target.BeInvincible = true;
        SoundEffectMgr.self.SetPlayEffectAC(target.dyingaudio);
        if (target.deadPreEffect)
        {
            target.deadPreEffect.SetActive(true);
        }
        curTime = Time.time;
	}
	
	//OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        SetExplorleColor();

        if (target == null)
        {
            // The target is looked up lazily, because Update can run before Enter has cached it.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // The animator can still play this clip after the enemy has left the Explode state; only
        // act while the logic state matches.
        if (target.curStateType != Enemy.StateEnum.Explode)
        {
            return;
        }
        // The explosion fires once the clip has played through. BomSelf deactivates the object, so
        // it does not repeat.
        if (stateInfo.normalizedTime >= 1)
        {
            target.BomSelf();
        }
        
	}
	
	private void SetExplorleColor()
	{
        float curHeight = 0;
        // Mathf.Lerp clamps its t to 0..1, so the value rises from 0 to 11 over the first second
        // after entering this state, then holds at 11.
        curHeight = Mathf.Lerp(0, 11, Time.time - curTime);
        target.SetRenderColor(curHeight);
	}

	
}
