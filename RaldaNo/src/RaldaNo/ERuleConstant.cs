namespace RaldaNo
{
    /// <summary>
    /// Class defining all constant values used at the rule level e.g. GUID accepted at this level
    /// </summary>
    public class ERuleConstant
    {
        /// <summary>
        /// Represents the hidden number value: '****' when the caller number is 'default'
        /// </summary>
        public const string HIDDEN_NUMBER = "****";

        /// <summary>
        /// Represents char that means all e.g. * means all
        /// </summary>
        public const char REGULAR_EXPR_ALL = '*';
    }
}
