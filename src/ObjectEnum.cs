/// <summary>
/// OBJ_Goods is 0: ObjectBase.OnEnable tests "objEnum != default || objEnum == OBJ_Goods", so goods
/// are the default value.
/// </summary>
public enum ObjectEnum
{
    OBJ_Goods,
    OBJ_Enemy,
    OBJ_Boss,
}
