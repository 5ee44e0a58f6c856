namespace RaldaNo
{
    /// <summary>
    /// NA is fixed at 1000, apart from the implicit zero-based values.
    /// </summary>
    public enum EProtocol
    {
        CSTA,
        VTIXML,
        NU3,
        NU1,
        ATPC3,
        uaCSTA,
        SIP,
        SIPTRUNK,
        NA = 1000
    }
}
