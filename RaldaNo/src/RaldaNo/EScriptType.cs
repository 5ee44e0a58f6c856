namespace RaldaNo
{
    /// <summary>
    /// How a script runs; NONE is last, not zero.
    /// </summary>
    public enum EScriptType
    {
        HTTP,
        EXE,
        DLL,
        NONE,

        // Used by callers; values follow the existing ones
        DEFAULT = 4,
    }
}
