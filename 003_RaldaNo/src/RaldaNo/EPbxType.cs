namespace RaldaNo
{
    /// <summary>
    /// Values are numbered from zero in declaration order, so new members belong before NA.
    /// </summary>
    public enum EPbxType
    {
        SIEMENS_CSTAp3 = 0,
        MITEL,
        AASTRA,
        ALCATEL4400,
        SIEMENSH3000,
        ERICSSON,
        ERICSSON_MDEVOLUTION,
        ASCOTEL,
        A800,
        CISCO,
        ALCATELOXO,
        TELENOR,
        ERICSSON_CSTAp3,
        CISCO_CME,
        uaCSTAEd3,
        uaCSTAEd4,
        A400,
        ASTERISK,
        SNOMOne,
        SNOMDevice,
        uaCSTA,
        Yealink,
        ERICSSON_CSTAp3XML,
        PANASONIC_TDA_TDE,
        AastraPhone,
        Android,
        AASTRA_VTIXML,
        PROXY_SIP_TWS,
        PROXY_SIP_CUSTOM,
        FREESWITCH,
        SIEMENS_OSV,
        PROXY_SIP_AST,
        /// <summary>
        /// NA is pinned to 1000 so it stays clear of the sequential values above.
        /// </summary>
        NA = 1000
    }
}
