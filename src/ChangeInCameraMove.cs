/*
 * Scrolls an object along world Z at moveSpeed. Once it has passed the limitZ to limitZ+limitWidth
 * range taken from the main camera's corners, it jumps to the opposite end and waits nextDelayTime
 * before moving again. After the start delay, GetArea measures the object's world size and that
 * range once per enable. It does this by projecting the texture size through the camera.
 */
using UnityEngine;

public class ChangeInCameraMove : MonoBehaviour
{
    public MoveType moveType = MoveType.TowardMove;
    public float delayStartTime = 0;
    public float nextDelayTime = 0;
    public float moveSpeed;
    float myHeight = 0;
    float myWidth = 0;
    Transform myTF;
    float limitZ = 0;
    float limitWidth = 0;
    float startDelay = 0;
    float nextDelay = 0;

    void Awake()
    {
        myTF = this.transform;
    }

    void OnEnable()
    {
        startDelay = delayStartTime;
        nextDelay = 0;
        // Clearing Areas makes GetArea measure again after every enable.
        Areas = null;
    }

    Vector3[] Areas;
    void Update()
    {
        // The start delay runs once per enable and the next delay after each wrap. Both count down
        // in Time.deltaTime, while the movement itself uses Tool.deltaTime.
        startDelay -= Time.deltaTime;
        if (startDelay > 0)
        {
            return;
        }
        nextDelay -= Time.deltaTime;
        if (nextDelay > 0)
        {
            return;
        }
        GetArea();

        switch (moveType)
        {
            case MoveType.TowardMove:
                Tool.SetPositionZ(myTF, myTF.position.z + moveSpeed * Tool.deltaTime);
                if (moveSpeed < 0)
                {
                    // When moving toward -Z, the object wraps once its far edge passes limitZ. For
                    // example, with limitZ 0, limitWidth 20 and myWidth 5, a Z below -5 moves it
                    // to 25.
                    if (myTF.position.z + myWidth < limitZ)
                    {
                        myTF.position = new Vector3(myTF.position.x, myTF.position.y, limitZ + limitWidth + myWidth);
                        nextDelay = nextDelayTime;
                    }
                }
                else if (moveSpeed > 0)
                {
                    if (myTF.position.z - myWidth > limitZ + limitWidth)
                    {
                        myTF.position = new Vector3(myTF.position.x, myTF.position.y, limitZ - myWidth);
                        nextDelay = nextDelayTime;
                    }
                }
                break;
        }
    }

    void GetArea()
    {
        // GetArea returns early while there is no main camera, which leaves the sizes and limits
        // at zero, and also once Areas has been filled.
        if (Camera.main == null || Areas != null)
        {
            return;
        }
        // The texture's pixel size, with the width doubled, is treated as the object's on-screen
        // size only to find a bottom-left screen point. Both fields are then overwritten with
        // world sizes measured from the object's centre.
        myWidth = GetComponent<Renderer>().material.mainTexture.width * 2;
        myHeight = GetComponent<Renderer>().material.mainTexture.height;
        //取得物体在屏幕上面的坐标
        Vector3 targetPosOnScreen = Camera.main.WorldToScreenPoint(myTF.position);
        //取得左下角坐标对应的世界坐标
        Vector3 LeftBottomPosOnWorld = Camera.main.ScreenToWorldPoint(new Vector3(targetPosOnScreen.x - myWidth / 2f, targetPosOnScreen.y - myHeight / 2f, targetPosOnScreen.z));
        //得到物体宽高的世界尺寸
        myWidth = Mathf.Abs(myTF.position.z - LeftBottomPosOnWorld.z) * 2;
        myHeight = Mathf.Abs(myTF.position.y - LeftBottomPosOnWorld.y) * 2;


        // The corners are taken at the X distance between the object and the camera. Corner 2
        // gives the low Z limit, and the Z span from corner 0 to corner 1 gives the width of the
        // range.
        Areas = Tool.GetCorners(Camera.main, Mathf.Abs(myTF.position.x-Camera.main.transform.position.x));
        limitZ = Areas[2].z;
        limitWidth = Areas[1].z - Areas[0].z;
    }

}
