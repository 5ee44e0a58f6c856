/*
 * Three display modes for a statistic: value, time or percent.
 */
namespace BelteVel.StatsManager
{
    public enum EDisplayStatsType
    {
        VALUE,
        TIME,
        PERCENT
    }
}
