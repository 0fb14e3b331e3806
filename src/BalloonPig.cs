/*
 * A flying pig held up by a balloon. It starts invincible and gravity-free, and an Enter animation
 * behaviour moves it into place and starts a countdown. Once it is vulnerable, its first hit pops
 * the balloon instead of dealing damage, and so does the zero-damage hit sent when the countdown
 * expires. After that the pig moves from the sky enemy list to the ground list and plays DownPre,
 * FlyDown and Land. Until isLand is set it takes no damage, cannot be pulled by a tornado and
 * creates no bubble.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class BalloonPig : Enemy
{
	public float waitTm = 5;
	public GameObject ball;
	bool isAttackDown;
	public Transform ballBomEffect;
	[System.NonSerialized]
	public bool isLand;
	public Transform shootTarPosOnLand;
	private float downTm;
	private bool isDown;
	public GameObject[] bodys;
	
	protected override void SubOnEnable()
	{
		isFlyEnmey = true;
		isAttackDown = false;
		isLand = false;
		isDown = false;
		BeInvincible = true;
		myRigidbody.useGravity = false;
		ball.gameObject.SetActive(true);
		shadowTF.gameObject.SetActive(false);
		SetBodys(false);
	}

	public override void SetComeState()
	{
		myAnimator.Play("Enter", -1, 0);
		curStateType = StateEnum.Enter;
	}

	protected override void SubDisable()
	{
		SetBodys(false);
	}
	protected override void SubUpdate()
	{
		if (!isDown)
			return;
		if (Tool.time >= downTm)
			SetReceiveAttack(0, Vector3.zero, false, HurtType.NON);
	}

	protected override bool IsCanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0)
	{
		if (!isAttackDown && !BeInvincible)
		{
			isAttackDown = true;
			isFlyEnmey = false;
			isDown = false;
			if (!Data.self.curGroundEnemyBionts.Contains(this))
			{	
				Data.self.curGroundEnemyBionts.Add(this);
				Data.self.curAttakEnemyNum++;
			}
			// Paired with the increment above, the attack count stays the same when the pig is
			// newly added to the ground list and drops by one when it was already there.
			Data.self.curAttakEnemyNum--;
			if (Data.self.curSkyEnemyBionts.Contains(this))
				Data.self.curSkyEnemyBionts.Remove(this);
			
			SetState(StateEnum.DownPre);
			return false;
		}
		if (!isLand)
			return false;
		return base.IsCanReceiveAttack(attack, force, isCrit, hurtType, debuffTm);
	}

	/// <summary>
	/// Only the first call sets the deadline, and later calls are ignored. Popping the balloon
	/// clears isDown, so SubUpdate stops sending the timed hit.
	/// </summary>
	public void SetCountDown()
	{
		if (isDown)
			return;
		isDown = true;
		downTm = Tool.time + waitTm;
	}

	public override bool GetIsCanBeAdsorption(Tornado tornado)
	{
		if (!isLand)
			return false;
		return base.GetIsCanBeAdsorption(tornado);
	}

	public void SetBodys(bool isShow)
	{
		for (int i = 0; i < bodys.Length ; i++)
			bodys[i].SetActive(isShow);
	}

	public override bool CreateBubble()
	{
		if (isLand)
			return base.CreateBubble();
		else
			return false;
	}
}
