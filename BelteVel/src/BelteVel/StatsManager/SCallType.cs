using TWS_Localizing.Languages;

namespace BelteVel.StatsManager
{
    /// <summary>
    /// Call direction filter of a stats query; Value is the callType integer sent to the stats
    /// service, Label the text shown. Equality compares Value only.
    /// </summary>
    public struct SCallType
    {
        public int Value { get; set; }
        public string Label { get; set; }

        public static bool operator ==(SCallType c1, SCallType c2)
        {
            return c1.Equals(c2);
        }

        public static bool operator !=(SCallType c1, SCallType c2)
        {
            return !c1.Equals(c2);
        }

        public override bool Equals(object obj)
        {
            return obj is SCallType other && Value == other.Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static SCallType ALL = new SCallType() { Value = 0, Label = Language.All };
        public static SCallType INCOMING = new SCallType() { Value = 1, Label = Language.STATS_Incoming };
        public static SCallType OUTGOING = new SCallType() { Value = 2, Label = Language.STATS_Outgoing };

        public override string ToString()
        {
            return Label;
        }
    }
}
