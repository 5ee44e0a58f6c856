namespace DorsaLix
{
    /// <summary>
    /// Where a directory comes from: one filled from the client (see its IntegrationType) or the directory of an
    /// A5000 PBX. Zero is neither (a directory the server reads itself).
    /// </summary>
    public enum EDirectory
    {
        None = 0,
        FromClient = 1,
        PbxA5000 = 2
    }
}
