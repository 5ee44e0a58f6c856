namespace RaldaNo
{
    /// <summary>
    /// Activation modes sent as integers in the VTI (POPC) service parameters. 0 is left to the
    /// deactivated mode the name implies, which no caller sends.
    /// </summary>
    public enum EActiveDeact
    {
        ACTIVE = 1,
        RECOMMANDED = 2
    }
}
