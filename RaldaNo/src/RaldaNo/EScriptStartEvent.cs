namespace RaldaNo
{
    /// <summary>
    /// Call event that starts a script; default DELIVERED_IN.
    /// </summary>
    public enum EScriptStartEvent
    {
        DELIVERED_IN,
        DELIVERED_OUT,
        // Other spellings used by callers
        INCOMING_CALL = DELIVERED_IN,
    }
}
