namespace ZenvoTec.Enums
{
    /// <summary>
    /// Names of client parameters, as the PREFERENCECHANGED message carries them (its token is the
    /// parameter's name).
    /// </summary>
    public enum EPreferences
    {
        DeliveredCallColor,
        EstablishedCallColor,
    }
}
