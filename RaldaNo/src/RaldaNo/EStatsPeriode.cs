/*
 * Statistics periods run from HOURS at 0 to YEARS at 4.
 */
namespace RaldaNo
{
    public enum EStatsPeriode
    {
        HOURS,
        DAYS,
        DAY_OF_WEEK,
        MONTHS,
        YEARS
    }
}
