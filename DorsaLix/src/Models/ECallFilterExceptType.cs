namespace DorsaLix
{
    /// <summary>
    /// With a List call filter: No applies the rule to the listed numbers (the zero default), Yes to all numbers but them.
    /// </summary>
    public enum ECallFilterExceptType
    {
        No,
        Yes
    }
}
