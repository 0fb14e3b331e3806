/*
 * Airship that flies along Z toward the player's side. Once its throw point enters the camera
 * view, it spawns a pooled monster every throwCD seconds, up to monsterNum, and initialises each
 * one as an Enemy. It recycles itself once its tail leaves the camera on the far side. Enabling
 * adds one to Data.self.curAttakEnemyNum and disabling removes it.
 */
using UnityEngine;
public class feiting : MonoBehaviour
{
		public float speed;

	  public float flyHeight;
		public GameObject monsters;
		public Transform throwpoint;
		public Transform tail;				//飞艇尾部节点
		public int  monsterNum;
		public float throwCD;
		private float spawnTm;
		private int throwedNum;
		private Transform myTF;
		private bool isCanThrow;				//是否可投射怪物
		private bool isFaceRight;				//是否朝右飞行

		void Awake()
		{
				myTF = transform;
		}

		void OnEnable()
		{
				isFaceRight = Player.self.myTF.position.z > myTF.position.z;
				throwedNum = 0;
				isCanThrow = false;
				Tool.SetPositionY(myTF, myTF.position.y + flyHeight);
				// Looks along +Z or -Z only, matching isFaceRight, so Translate forward moves it
				// toward the player's Z.
				myTF.rotation = Quaternion.LookRotation((new Vector3(0, 0, Player.self.myTF.position.z - myTF.position.z)));
				Data.self.curAttakEnemyNum++;
		}

		void Update()
		{
				if (!ChapterMgr.self.GameStart)
						return;
				myTF.Translate(Vector3.forward * speed * Tool.deltaTime);

				if (!isCanThrow && throwpoint && CameraMgr.self)
				{
						if (CameraMgr.self.IsInCameraViewZ(throwpoint.position.z))
						{
								isCanThrow = true;
								spawnTm = throwCD + Tool.time;
						}
				}
				// The first throw comes throwCD after the throw point is seen. Example: throwCD 2
				// and monsterNum 3 throw at 2, 4 and 6 seconds. After that, the count check in
				// ThrowMonsters blocks spawns even if isCanThrow is set again.
				if (isCanThrow && Tool.time >= spawnTm)			//投射怪物
				{
						spawnTm = throwCD + Tool.time;
						ThrowMonsters();
				}
				if (tail && CameraMgr.self)
				{
						if (!isFaceRight && tail.position.z < CameraMgr.self.getCornersPos()[0].z || isFaceRight && tail.position.z > CameraMgr.self.getCornersPos()[1].z)
                                Pool.SetRecycleOrDestroy(gameObject);
				}
		}
		/// <summary>
		/// 投射怪物
		/// </summary>
		private void ThrowMonsters()
		{
				if (monsters && throwedNum < monsterNum)
				{
						throwedNum++;
						Enemy enemy = Data.self.objectPool.SetSpawn(monsters, throwpoint.position, Quaternion.identity, null, true).gameObject.GetComponent<Enemy>();
						if (enemy != null)
						{
				enemy.SpawnInit(false, IdleType.Idle0);
						}
						if (throwedNum >= monsterNum)
								isCanThrow = false;
				}
		}
		private void OnDisable()
		{
				Data.self.curAttakEnemyNum--;
		}
}
