namespace DorsaLix
{
    /// <summary>
    /// Kind of number a rule's call filter leaves out. Zero (nothing left out) is neither kind.
    /// </summary>
    public enum EPhoneNumberType
    {
        None = 0,
        Internal = 1,
        External = 2
    }
}
