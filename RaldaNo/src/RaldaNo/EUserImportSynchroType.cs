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
        SYNCHRO_UPDATE,
        // Used by callers (Sage directories); values follow the existing ones
        Create_Only = 4,
        Create_Update_Add_Roles = 5,
        Update_Merge = 6
    }
}
