namespace RaldaNo
{
    /// <summary>
    /// Rule activation state; disabled is the zero default.
    /// </summary>
    public enum ERuleActivationState
    {
        disabled,
        tempDisabled,
        enabled,
        on
    }
}
