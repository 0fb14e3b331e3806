// IAttract: something the plane's magnet pulls in (Coin, Props).
using UnityEngine;

public interface IAttract
{
    void SetBeAttract();
    Vector3 GetPos();
    void SetDouble(float speedAdd);
}
