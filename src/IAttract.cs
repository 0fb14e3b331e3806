using UnityEngine;

/// <summary>
/// Something the plane's magnet pulls in (Coin, Props).
/// </summary>
public interface IAttract
{
    void SetBeAttract();
    Vector3 GetPos();
    void SetDouble(float speedAdd);
}
