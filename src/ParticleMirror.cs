using UnityEngine;

public class ParticleMirror : MonoBehaviour
{
    public Vector3 origanlPt;
    public Vector3 origanlAngle;
    public Vector3 leftPt;
    public Vector3 leftAngle;

    /// <summary>
    /// Caches the last applied facing so the transform is written only when the player turns.
    /// </summary>
    private bool isLookRight;
    // Update is called once per frame
    void Update()
    {
        if (Player.self == null) return;
        if (Player.self.isLookRight)
        {
            if(!isLookRight)
            {
                transform.localPosition = origanlPt;
                transform.localEulerAngles = origanlAngle;
                isLookRight = true;
            }
        }
        else
        {
            if (isLookRight)
            {
                transform.localPosition = leftPt;
                transform.localEulerAngles = leftAngle;
                isLookRight = false;
            }
        }
    }

    private void OnEnable()
    {
        // Applies the right pose on enable, so a left-facing player gets the left pose on the first
        // Update.
        transform.localPosition = origanlPt;
        transform.localEulerAngles = origanlAngle;
        isLookRight = true;
        
    }
}
