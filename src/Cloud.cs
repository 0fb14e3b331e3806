/*
 * Scrolls each cloud along z with its own accelerating speed and cancels the camera's movement for
 * the frame. Each cloud wraps between two viewport x fractions, measured at the cloud's own depth,
 * so it cycles across the screen indefinitely.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cloud : MonoBehaviour {
    CloudMoveClass cmc = null;
    public List<CloudMoveClass> cloudData = new List<CloudMoveClass>();
    void Update()
    {
        CloudMove();
    }
    /// <summary>
    /// 白云移动
    /// </summary>
    void CloudMove()
    {
        if (Player.self == null)
            return;

        for (int i = 0; i < cloudData.Count; i++)
        {
            cmc = cloudData[i];
            // A zero speed restarts from originalSpeed, including one that acceleration has
            // brought to exactly zero.
            if (cmc.curSpeed == 0)
                cmc.curSpeed = cmc.originalSpeed;
            Tool.SetPositionZ(cmc.cloudObj.transform, cmc.cloudObj.transform.position.z + cmc.direction * cmc.curSpeed * Tool.deltaTime - CameraMgr.self.curMoveV3.z);
            
            cmc.curSpeed = cmc.curSpeed+cmc.acceleration * Tool.deltaTime;

            // The x gap between camera and cloud is used as the viewport depth. A rightward cloud
            // (direction 1) passing toPosInScreen jumps back to fromPosInScreen, and a leftward
            // one wraps the other way. Both reset to their starting speed.
            if (cmc.cloudObj.transform.position.z >= Camera.main.ViewportToWorldPoint
                                                       (new Vector3(cmc.toPosInScreen, 0.5f, Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z && cmc.direction == 1)
            {
                Tool.SetPositionZ(cmc.cloudObj.transform,Camera.main.ViewportToWorldPoint
                                                           (new Vector3(cmc.fromPosInScreen, 0.5f, Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z);
                cmc.curSpeed = cmc.originalSpeed;
            }
            else if (cmc.cloudObj.transform.position.z <= Camera.main.ViewportToWorldPoint
                                                           (new Vector3(cmc.fromPosInScreen, 0.5f, Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z && cmc.direction == -1)
            {
                Tool.SetPositionZ(cmc.cloudObj.transform, Camera.main.ViewportToWorldPoint
                                                           (new Vector3(cmc.toPosInScreen, 0.5f, Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z);
                cmc.curSpeed = cmc.originalSpeed;
            }
        }
    }
}
