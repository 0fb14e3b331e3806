/*
 * Launches the fly skill. It plays the arrival sound, activates itself, and spawns one pooled
 * FlySkillObj per AddFlySkill entry. Each object is placed at this object's x, with y and z taken
 * from FlyShootModel's camera limits, and is given its own homing delay.
 */
using System;

using UnityEngine;
using UnityEngine.Events;

public class FollowCFlySkill : MonoBehaviour
{
    private Transform myTF;
    public FlySkillObj flySkillObj;
    public AddFlySkill[] addFlySkills;

    void Awake()
    {
        myTF = transform;       
    }

    public void SetFlySkill()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_FlySkillCome);
        gameObject.SetActive(true);
        if (addFlySkills.Length>0)
        {
            for (int i = 0; i < addFlySkills.Length; i++)
            {
                // View fractions map to world space. For example, cameraLimitY 2, cameraYArea 10
                // and CreatPositionOfViewY 0.5 give y = 7.
                float creatY = FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea * addFlySkills[i].CreatPositionOfViewY;
                float creatZ = FlyShootModel.self.cameraLimitZ + FlyShootModel.self.cameraZArea * addFlySkills[i].CreatPositionOfViewX;
                Vector3 tempPosition = new Vector3(myTF.position.x, creatY, creatZ);
                GameObject tempSkillFlyObj = Data.self.objectPool.SetSpawn(flySkillObj.gameObject, tempPosition, Quaternion.identity, null, true);
                if(tempSkillFlyObj.GetComponent<FlySkillObj>())
                {
                    tempSkillFlyObj.GetComponent<FlySkillObj>().SetInit(addFlySkills[i].TrackDelayTime);
                }
            }
        }
    }

    [Serializable]
    public class AddFlySkill
    {
        public float CreatPositionOfViewX;
        public float CreatPositionOfViewY;
        public float TrackDelayTime;
    }
}
