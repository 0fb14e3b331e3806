/*
 * Death state of a self-exploding Monster2. On entry it sets the countdown index to 2 and records
 * the start time. Each frame it pushes a color value toward red. After the clip ends, it shows
 * deadPreEffect once and calls ShowDead, then calls SetCount with the current index every countCD
 * seconds, lowering the index each time.
 */
using UnityEngine;

public class DeadExplodeMouse : StateMachineBehaviour
{
	private Monster2 target;
	private bool isAlreadyDead;
	private float countTm;
	//自废倒计时
	private int index;
    private float curTime;    //计算时间
    private float countCD = 0.3f;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<Monster2>();

		isAlreadyDead = false;
		//添加3个自废视觉倒计时
		index = 2;
		target.SetCountAngle();
        curTime = Time.time;
	}
	
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        SetExplorleColor();
        if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		
		if(target.curStateType != Enemy.StateEnum.Dead)
			return;
		
		if(stateInfo.normalizedTime >= 1 && !isAlreadyDead)
		{
			isAlreadyDead = true;
			if(target.deadPreEffect)target.deadPreEffect.SetActive(true);
			
			target.ShowDead();
		}
		
		if(isAlreadyDead && Tool.time >= countTm)
		{
			// countTm starts at 0, so the first SetCount runs at once; after that the calls come
			// 0.3 s apart.
			countTm = countCD + Tool.time;
			target.SetCount(index);
			index--;
		}
	}
    void SetExplorleColor() //设置自爆颜色，自爆球变红
    {
        float _lerp = 0;
        // Lerp clamps its t to 0..1, so the value rises from 0 to 11 over the first second after
        // entry and then stays at 11.
        _lerp = Mathf.Lerp(0, 11, Time.time - curTime);
        target.SetRenderColor(_lerp);
    }
}
