namespace RaldaNo
{
    /// <summary>
    /// Values are version times a thousand, so 4.2 is 4200.
    /// </summary>
    public enum ESystemVersion
    {
        TWSv4 = 4000,
        TWSv41 = 4100,
        TWSv42 = 4200,
        TWSv43 = 4300,
        TWSv5 = 5000,
        TWSv52 = 5200,
        // Other spellings used by callers
        TWS_4300 = TWSv43,

        // Used by callers; major version times 1000 like the others
        e_v2 = 2000
    }
}
