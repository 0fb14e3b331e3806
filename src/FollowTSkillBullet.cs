using UnityEngine;

/// <summary>
/// After SetCtrolMove it moves along its own forward (local z) at moveSpeed until it has covered moveDistanceZ,
/// then stays where it is.
/// </summary>
public class FollowTSkillBullet : MonoBehaviour
{
    Transform myTF;
    float moveSpeed;
    float moveDistanceZ;
    float movedDistance;

    void Awake()
    {
        myTF = transform;
    }

    // A pooled bullet moves only after SetCtrolMove for this use.
    void OnEnable()
    {
        moveDistanceZ = movedDistance = 0;
    }

    public void SetCtrolMove(float moveSpeed, float moveDistanceZ)
    {
        this.moveSpeed = moveSpeed;
        this.moveDistanceZ = moveDistanceZ;
        movedDistance = 0;
    }

    void Update()
    {
        if (movedDistance >= moveDistanceZ) return;
        float step = Mathf.Min(moveSpeed * Tool.deltaTime, moveDistanceZ - movedDistance);
        myTF.Translate(Vector3.forward * step);
        movedDistance += step;
    }
}
