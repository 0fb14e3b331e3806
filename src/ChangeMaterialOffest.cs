/*
 * Scrolls the material's main texture offset every frame at MoveX and MoveY units per second. The
 * time step is scaled or unscaled depending on isIgnoreTimeScale. setMove changes the speed at
 * once. SetDoubleSpeed ramps it linearly over two seconds toward a multiple of the base x and y,
 * and the snap to the target happens once Tool.time reaches the end.
 */
using UnityEngine;

public class ChangeMaterialOffest : MonoBehaviour
{
    private Renderer thisRenderer;
    public float x;
    public float y;

    [CNName("是否忽视时间缩放", false)]
    public bool isIgnoreTimeScale;

    void Awake()
    {
        thisRenderer = GetComponent<Renderer>();
    }

    float MoveX;
    float MoveY;
    Vector2 moveDis;

    void OnEnable()
    {
        this.MoveX = this.x;
        this.MoveY = this.y;
        // Scrolling continues from the offset the material already has when the object is enabled.
        V2 = thisRenderer.material.mainTextureOffset;
    }

    bool isChangeSpeed;
    float changeSpeedX;
    float changeSpeedY;
    float targetX;
    float targetY;
    float endChangeTm;
    Vector2 V2 = Vector2.zero;
    void Update()
    {
        if (isChangeSpeed)
        {
            // At the end of the ramp the speed snaps exactly to the target, so rounding from the
            // per-frame steps does not build up.
            if (Tool.time >= endChangeTm)
            {
                isChangeSpeed = false;
                MoveX = targetX;
                MoveY = targetY;
            }
        }
        if (isChangeSpeed)
        {
            if (isIgnoreTimeScale)
            {
                MoveX += changeSpeedX * Tool.unscaledDeltaTime;
                MoveY += changeSpeedY * Tool.unscaledDeltaTime;
            }
            else
            {
                MoveX += changeSpeedX * Tool.deltaTime;
                MoveY += changeSpeedY * Tool.deltaTime;
            }
        }

        if (isIgnoreTimeScale)
        {
            moveDis = new Vector2(this.MoveX * Tool.unscaledDeltaTime, this.MoveY * Tool.unscaledDeltaTime);
        }
        else
        {
            moveDis = new Vector2(this.MoveX * Tool.deltaTime, this.MoveY * Tool.deltaTime);
        }

        V2 += moveDis;
        // Each axis is folded back by one unit once it passes 1 or -1. Because each step is only
        // one unit, the offset stays bounded as long as one frame moves it by less than one.
        if (V2.x > 1)
        {
            V2.x -= 1;
        }
        else if (V2.x < -1)
        {
            V2.x += 1;
        }
        if (V2.y > 1)
        {
            V2.y -= 1;
        }
        else if (V2.y < -1)
        {
            V2.y += 1;
        }
        thisRenderer.material.mainTextureOffset = V2;

    }

    public void setMove(float moveX, float moveY)
    {
        this.MoveX = moveX;
        this.MoveY = moveY;
    }

    public void SetDoubleSpeed(float speedAdd)
    {
        // A speedAdd of zero or less returns to the base speed. For example, with x = 0.5, MoveX =
        // 0.5 and speedAdd = 3, the target is 1.5 and changeSpeedX is 0.5 per second, so the speed
        // reaches 1.5 after two seconds.
        if (speedAdd > 0)
        {
            this.targetX = x * speedAdd;
            this.targetY = y * speedAdd;
        }
        else
        {
            this.targetX = x;
            this.targetY = y;
        }
        changeSpeedX = (targetX - MoveX) / 2.0f;
        changeSpeedY = (targetY - MoveY) / 2.0f;
        this.isChangeSpeed = true;
        this.endChangeTm = 2.0f + Tool.time;
    }
}
