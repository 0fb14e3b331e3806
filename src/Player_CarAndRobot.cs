/*
 * Switches the player between two Player objects, a car form and a robot form. It deactivates one,
 * activates the other and points Player.self at the new one. Each switch carries over position,
 * facing, the IsShiYong flag and hp, then retargets the camera and the follower. Awake makes the
 * car form the active one at start.
 */
using UnityEngine;

public class Player_CarAndRobot : MonoBehaviour
{
    public static Player_CarAndRobot self;
    [CNName("非机甲形态")]
    public Player playerCar;
    [CNName("机甲形态")]
    public Player playerRobort;
    void Awake()
    {
        self = this;
        Player.self = playerCar;
        playerCar.gameObject.SetActive(true);
        playerRobort.gameObject.SetActive(false);
    }
    public void SetTransformRobot()
    {
        // These values are read before the swap because Player.self changes to the other form
        // below. The scale comes from the outgoing form's initScale_Robot and is then applied to
        // the robot.
        var basePos = Player.self.myTF.position;
        var baseHp = Player.self.curHp;
        var baseRotateV3 = Player.self.isLookRight;
        var baseScale = Player.self.initScale_Robot;
        var baseIsShiYong = Player.self.IsShiYong;
        playerCar.gameObject.SetActive(false);
        playerRobort.gameObject.SetActive(true);

        Player.self = playerRobort;
        playerRobort.myTF.position = basePos;
        // Clears any leftover velocity on the robot's rigidbody after the move.
        playerRobort.thisRigidbody.velocity = Vector3.zero;
        Player.self.IsShiYong = baseIsShiYong;
        // With IsShiYong set, hp is refilled from BaseHp in Data.self.PlayerPropertys for the new
        // form's id instead of being carried over.
        if (baseIsShiYong)
        {
            Player.self.curHp = (int)(Data.self.PlayerPropertys[Player.self.id].BaseHp);
        }
        else
        {
            Player.self.curHp = baseHp;
        }

        Player.self.SetTransformRobot(false);
        Player.self.SetBodyScale(baseScale);
        Player.self.SetRotation(baseRotateV3 ? true : false);
        CameraMgr.self.SetFollowTarget(Player.self.myTF);
        FollowC.self.SetPlayerTarget(Player.self);
    }
    public void SetTransformCar()
    {
        var basePos = Player.self.myTF.position;
        var baseHp = Player.self.curHp;
        var baseRotateV3 = Player.self.isLookRight;
        var baseScale = Player.self.initScale_Car;
        var baseIsShiYong = Player.self.IsShiYong;

        playerRobort.gameObject.SetActive(false);
        playerCar.gameObject.SetActive(true);
        Player.self = playerCar;
        playerCar.myTF.position = basePos;
        Player.self.IsShiYong = baseIsShiYong;
        if (baseIsShiYong)
        {
            Player.self.curHp = (int)(Data.self.PlayerPropertys[Player.self.id].BaseHp);
        }
        else
        {
            Player.self.curHp = baseHp;
        }

        Player.self.SetTransformCar(false);
        Player.self.SetBodyScale(baseScale);
        Player.self.SetRotation(baseRotateV3 ? true : false);
        CameraMgr.self.SetFollowTarget(Player.self.myTF);
        FollowC.self.SetPlayerTarget(Player.self);
    }
}
