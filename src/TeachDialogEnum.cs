/// <summary>
/// TeachMgr shows dialogPos for values 1 and 4, the two boxes it moves (Nomal_Da and Nomal_Er).
/// 0 shows no box.
/// </summary>
public enum TeachDialogEnum
{
    Dialog_Null,
    Dialog_Nomal_Da,    //教学对话框(角色1)
    Dialog_Role1,       //剧情对话框(角色1)
    Dialog_Role2,       //剧情对话框(角色2)
    Dialog_Nomal_Er,    //教学对话框(角色2)
}
