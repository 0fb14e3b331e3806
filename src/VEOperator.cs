// KV.VEOperator: how VisibilityWithEnum compares the enum field.
namespace KV
{
    public enum VEOperator
    {
        Equal,
        NotEqual,
    }
}
