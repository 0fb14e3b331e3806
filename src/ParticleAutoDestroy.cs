/*
 * Polls the particle system every 0.25 seconds. Once it and all its children are dead, it hides
 * TargetObj (or this object when TargetObj is null) if isOnlyHide is set, and otherwise passes
 * that object to Pool.SetRecycleOrDestroy.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAutoDestroy : MonoBehaviour 
{
    public GameObject TargetObj;
    public bool isOnlyHide;

	private ParticleSystem ThisParticleSystem ;
	private bool isStarted = false;
	/// <summary>
	/// Shared by all instances, so polling allocates no new wait object.
	/// </summary>
	private static WaitForSeconds checkCdWFS = new WaitForSeconds(0.25f);//复用对像创建 减少GC

	void Awake()
	{
		ThisParticleSystem = GetComponent<ParticleSystem>();
	}
	void OnEnable()
	{
		if(isStarted) 
			StartCoroutine(CheckIfAlive ());
	}
	
	void Start () 
	{
		isStarted = true;
		StartCoroutine(CheckIfAlive());
	}
	
	IEnumerator CheckIfAlive()
	{
		while(true)
		{
			// The loop ends with break after the first dead check, and OnEnable restarts it when
			// the object is shown again.
			yield return checkCdWFS;
            if (!ThisParticleSystem.IsAlive(true))
			{
                if(isOnlyHide)
                {
                    if (TargetObj == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        TargetObj.SetActive(false);
                    }
                }
                else
                {
                    if (TargetObj == null)
                    {
                        Pool.SetRecycleOrDestroy(gameObject);
                    }
                    else
					Pool.SetRecycleOrDestroy(TargetObj);
                }
				
				break;
			}
		}
	}
}
