/*
 * Value type wrapping a grouping key string, with six predefined keys and Get for building any
 * other key.
 */
namespace BelteVel.StatsManager
{
    public struct SGroupBy
    {
        public string Value { get; set; }

        public static bool operator ==(SGroupBy c1, SGroupBy c2)
        {
            // Equality compares only the Value strings, ordinally and case-sensitively, so
            // Get("CallYear") == YEAR is true.
            return c1.Equals(c2);
        }

        public static bool operator !=(SGroupBy c1, SGroupBy c2)
        {
            return !c1.Equals(c2);
        }

        public override bool Equals(object obj)
        {
            return this.Value == ((SGroupBy)obj).Value;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static SGroupBy Get( string value )
        {
            return new SGroupBy( ) { Value = value };
        }

        /// <summary>
        /// The grouping selector converter matches its parameter text against these key strings.
        /// </summary>
        public static SGroupBy USER = new SGroupBy() { Value = "User_Guid" };
        public static SGroupBy YEAR = new SGroupBy() { Value = "CallYear" };
        public static SGroupBy MONTH = new SGroupBy() { Value = "CallMonth" };
        public static SGroupBy DAYOFWEEK = new SGroupBy() { Value = "CallDayOfWeek" };
        public static SGroupBy CALLDAY = new SGroupBy() { Value = "CallDay" };
        public static SGroupBy CALLHOUR = new SGroupBy() { Value = "CallHour" };

        public override string ToString( )
        {
            // Returns the raw key, e.g. "CallHour" for CALLHOUR.
            return Value.ToString();
        }
    }
}
