/*
 * User import options run from HOUR_TO_SYNCHRO at 0 through INIT at 3.
 */
namespace RaldaNo
{
    public enum EUserImportOptions
    {
        HOUR_TO_SYNCHRO,
        ADD_IN_GROUP,
        CULTURE,
        INIT
    }
}
