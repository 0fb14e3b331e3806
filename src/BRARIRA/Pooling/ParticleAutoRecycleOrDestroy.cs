/*
 * Watches the particle system on this object every frame. Once the system and its children are no
 * longer alive, it hides or passes to Pool.SetRecycleOrDestroy either TargetObj or, when that is
 * null, this object. The check runs as a coroutine that Start launches and each later OnEnable
 * relaunches, because deactivating the object stops its coroutines.
 */
using UnityEngine;
using System.Collections;

namespace BRARIRA.Pooling
{
	[RequireComponent(typeof(ParticleSystem))]
	public class ParticleAutoRecycleOrDestroy : MonoBehaviour 
	{
        public GameObject TargetObj;
        public bool isOnlyHide;

		private ParticleSystem ThisParticleSystem ;
		/// <summary>
		/// Keeps the first OnEnable, which runs before Start, from launching a second coroutine
		/// alongside the one Start launches.
		/// </summary>
		private bool isStarted = false;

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
                yield return null;
                if (ThisParticleSystem.isStopped)
                {
                   
                    WDebug.WLog("当前粒子停止播放");
                }
                if (!ThisParticleSystem.IsAlive(true))
				{
                    WDebug.WLog("当前粒子IsAlive");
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
}
