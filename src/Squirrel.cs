/*
 * Squirrel inside a Cage. It waits until the cage calls SetDown, then detaches and falls until it
 * is half a unit below the player's height, plays the cage's landing sound and starts Rescued. At
 * 40% of Rescued it triggers the cage's save effect. When Rescued ends it plays Escape and runs
 * left for escapeTm seconds before disabling itself.
 */
using UnityEngine;

public class Squirrel : MonoBehaviour
{
	private Transform myTF;
	private Animator animator;
	private AnimatorStateInfo stateInfo;
	//向下运动
	public  float downSpeed;
	private bool isDown;
	//逃窜速度
	public float escapeSpeed;
	//逃窜时间
	public float escapeTm;
	private float endEscapeTm;
	private Cage cage;
	private bool isPlaySavedAC;
//记录状态机用
	[CNName( "小伙伴的ID" , false)]
	public int partnerID;

	private void Awake()
	{
		myTF = this.transform;
		animator = GetComponentInChildren<Animator>();
		isDown = false;
		isPlaySavedAC = false;
		// The cage is found in Awake, while the squirrel is still its child; SetDown later
		// unparents it.
		cage = GetComponentInParent<Cage>();
	}
	// Update is called once per frame
	private void Update()
	{
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(isDown)
		{
			myTF.Translate(Vector3.down * downSpeed * Tool.deltaTime);
			if(myTF.position.y <= Player.self.myTF.position.y - 0.5f)
			{
				cage.SetPlayBom();
				isDown = false;
				animator.Play("Rescued", -1, 0f);
			}
		}
		if(stateInfo.IsName("Rescued"))
		{
			//松鼠抓救援包裹时播放音效，在动画上调整
			if(stateInfo.normalizedTime >= 0.4f && !isPlaySavedAC)
			{
				isPlaySavedAC = true;
				cage.SetSaved();
			}
			else if(stateInfo.normalizedTime >= 1)
			{
				animator.Play("Escape", -1, 0f);
				endEscapeTm = escapeTm + Tool.time;
			}
		}
		if(stateInfo.IsName("Escape"))
		{
			myTF.Translate(Vector3.left * escapeSpeed * Tool.deltaTime);
			if(Tool.time >= endEscapeTm)
				gameObject.SetActive(false);
		}
	}

	public void SetDown()
	{
		isDown = true;
		// worldPositionStays is true, so the squirrel falls from where it was without the cage's
		// transform.
		myTF.SetParent(null, true);

//记录状态用
		MyDataSup.SetGetPartner(UDataSupport.Instance, partnerID);
	}
}
