namespace RaldaNo
{
    /// <summary>
    /// Socket server kinds; STApp is the zero default.
    /// </summary>
    public enum ESocketServerType
    {
        STApp,
        STAll,
        STSup,
        STAllRmt,
        STAllRmtC,
        STMediaSIP,
        STAppZIP
    }
}
