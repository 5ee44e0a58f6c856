namespace RaldaNo
{
    /// <summary>
    /// Where a phone of a user's profile comes from.
    /// </summary>
    public enum EPhoneType
    {
        UserPhone,
        Device,
        UserSCD
    }
}
