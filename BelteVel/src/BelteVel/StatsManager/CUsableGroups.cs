/*
 * Five bindable flags, one for each time grouping (hours, days of week, days, months and years),
 * all starting true. Each setter raises PropertyChanged with the property's name on every
 * assignment, without checking whether the value changed.
 */
using GalaSoft.MvvmLight;

namespace BelteVel.StatsManager
{
    public class CUsableGroups : ViewModelBase
    {
        /// <summary>
        /// Because every default is true, a fresh instance offers every grouping until a flag is
        /// cleared.
        /// </summary>
        bool _groupHours = true;
        public bool GroupHours
        {
            get { return _groupHours; }
            set
            {
                _groupHours = value;
                // The name passed here must stay equal to the property name, or bound views will
                // not refresh.
                RaisePropertyChanged( "GroupHours" );
            }
        }

        bool _groupDaysOfWeek = true;
        public bool GroupDaysOfWeek
        {
            get { return _groupDaysOfWeek; }
            set
            {
                _groupDaysOfWeek = value;
                RaisePropertyChanged("GroupDaysOfWeek");
            }
        }

        bool _groupDays = true;
        public bool GroupDays
        {
            get { return _groupDays; }
            set
            {
                _groupDays = value;
                RaisePropertyChanged("GroupDays");
            }
        }

        bool _groupMonths = true;
        public bool GroupMonths
        {
            get { return _groupMonths; }
            set
            {
                _groupMonths = value;
                RaisePropertyChanged("GroupMonths");
            }
        }

        bool _groupYears = true;
        public bool GroupYears
        {
            get { return _groupYears; }
            set
            {
                _groupYears = value;
                RaisePropertyChanged("GroupYears");
            }
        }
    }
}
