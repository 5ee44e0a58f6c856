namespace RaldaNo
{
    /// <summary>
    /// Import sync modes; SYNCHRO_FULL is the zero default.
    /// </summary>
    public enum EUserImportSynchroType
    {
        SYNCHRO_FULL,
        SYNCHRO_IU_DISABLE,
        SYNCHRO_INSERT_UPDATE,
        SYNCHRO_UPDATE
    }
}
