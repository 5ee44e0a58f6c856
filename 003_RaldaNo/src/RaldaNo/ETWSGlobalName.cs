namespace RaldaNo
{
    /// <summary>
    /// Global setting names; vmNumber is the zero default.
    /// </summary>
    public enum ETWSGlobalName
    {
        vmNumber,
        outNumber,
        noFwdNbrSoClear,
        allUserLineNumber
    }
}
