namespace KV
{
    /// <summary>
    /// How VisibilityWithEnum compares the enum field.
    /// </summary>
    public enum VEOperator
    {
        Equal,
        NotEqual,
    }
}
