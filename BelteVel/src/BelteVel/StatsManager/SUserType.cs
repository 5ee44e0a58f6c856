using TWS_Localizing.Languages;

namespace BelteVel.StatsManager
{
    /// <summary>
    /// Correspondent filter of a stats query (internal users, external numbers, or one directory
    /// contact); Value is the userType integer sent to the stats service. Equality compares Value
    /// only.
    /// </summary>
    public struct SUserType
    {
        public int Value { get; set; }
        public string Label { get; set; }

        public static bool operator ==(SUserType c1, SUserType c2)
        {
            return c1.Equals(c2);
        }

        public static bool operator !=(SUserType c1, SUserType c2)
        {
            return !c1.Equals(c2);
        }

        public override bool Equals(object obj)
        {
            return obj is SUserType other && Value == other.Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static SUserType ALL = new SUserType() { Value = 0, Label = Language.All };
        public static SUserType INTERN = new SUserType() { Value = 1, Label = "Intern" };
        public static SUserType EXTERN = new SUserType() { Value = 2, Label = "Extern" };
        public static SUserType DIRECTORY = new SUserType() { Value = 3, Label = "Directory" };

        public override string ToString()
        {
            return Label;
        }
    }
}
