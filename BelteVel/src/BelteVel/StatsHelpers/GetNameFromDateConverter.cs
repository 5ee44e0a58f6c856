/*
 * One-way converter that turns an ETimeIndicators value into its localized label in upper case for
 * display. ConvertBack throws, so bindings through it must not write back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteVel.StatsHelpers
{
    public class GetNameFromDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is BelteVel.StatsManager.CStatsDatasExt.ETimeIndicators)
            {
                // Each of the six named periods maps to its own Language entry; an enum value
                // outside these cases falls back to the localized unknown label instead of
                // failing.
                switch ((BelteVel.StatsManager.CStatsDatasExt.ETimeIndicators)value)
                {
                    case StatsManager.CStatsDatasExt.ETimeIndicators.TODAY:
                        {
                            // ToUpper without arguments uses the current thread culture, not the
                            // culture parameter passed to Convert.
                            return TWS_Localizing.Languages.Language.STATS_Time_Today.ToUpper();
                        }
                    case StatsManager.CStatsDatasExt.ETimeIndicators.YESTERDAY:
                        {
                            return TWS_Localizing.Languages.Language.STATS_Time_Yesterday.ToUpper();
                        }
                    case StatsManager.CStatsDatasExt.ETimeIndicators.THISWEEK:
                        {
                            return TWS_Localizing.Languages.Language.STATS_Time_ThisWeek.ToUpper();
                        }
                    case StatsManager.CStatsDatasExt.ETimeIndicators.LASTWEEK:
                        {
                            return TWS_Localizing.Languages.Language.STATS_Time_LastWeek.ToUpper();
                        }
                    case StatsManager.CStatsDatasExt.ETimeIndicators.THISMONTH:
                        {
                            return TWS_Localizing.Languages.Language.STATS_Time_ThisMonth.ToUpper();
                        }
                    case StatsManager.CStatsDatasExt.ETimeIndicators.LASTMONTH:
                        {
                            return TWS_Localizing.Languages.Language.STATS_Time_LastMonth.ToUpper();
                        }
                    default:
                        {
                            return TWS_Localizing.Languages.Language.Unknown.ToUpper();
                        }
                }
            }
            // A value of any other type, null included, shows the converter's own name as text, so
            // a binding to the wrong source is visible on screen.
            return "GetNameFromDateConverter";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
