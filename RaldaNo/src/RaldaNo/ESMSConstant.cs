namespace RaldaNo
{
    /// <summary>
    /// Class defining all constant values used at the ESMS level e.g. GUID accepted at this level
    /// </summary>
    public class ESMSConstant
    {
        /// <summary>
        /// GUID used when receiving a movement in ESMS but currently the reception system does not know the GUID of the discussion
        /// </summary>
        public const string UNKNOWN_OWNER_GUID = "2D3962F2-ED5A-43E8-A8B9-F04D7B1D1B9B";
    }
}
