/*
 * Names are numbered from zero, so TWS_CONFERENCE gets 10 implicitly and TWS_DB at 11 continues
 * the sequence without sharing a value.
 */
namespace RaldaNo
{
    public enum EDorsaLix
    {
        TWS_ADMIN,
        TWS_USER,
        TWS_CONTACTS,
        TWS_COLLABORATION,
        OBBELIA,
        TWS_CLOUDADMIN,
        TWS_FILES,
        DRAVOMEX_ADMIN,
        TWS_CLOUD,
        TWS_BILLING,
        TWS_CONFERENCE,

        // Used by callers; values follow the existing ones
        TWS_DB = 11,
        CLOUD_ORDER = 12,
        INTER_API = 13,
        STATS = 14,
    }
}
