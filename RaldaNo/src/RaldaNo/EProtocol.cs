namespace RaldaNo
{
    /// <summary>
    /// NA is fixed at 1000, apart from the implicit zero-based values.
    /// </summary>
    public enum EProtocol
    {
        CSTA,
        VTIXML,
        NU3,
        NU1,
        ATPC3,
        uaCSTA,
        SIP,
        SIPTRUNK,
        NA = 1000,
        // Other spellings used by callers
        CCSTA = CSTA,
        VTI = eVTI_POPC,
        NONE = NA,
        PROTOCOL_VTI = eVTI_POPC,

        // Used by callers; values follow the existing ones
        PBXTWS = 8,
        DorsaLix = 9,
        APS = 10,
        INX = 11,
        WEBGENERIC = 12,
        tcp = 13,
        BRIGHTELL_CSTA = 14,
        Intelligate_6 = 15,
        PROTOCOL_CTI = 16,
        SDK = 17,
        SIPSERVERWS201 = 18,
        TWS_A5000 = 19,
        TelenorSD = 20,
        AVAYA = 21,
        Routeur = 22,
        SIPSERVER201 = 23,
        Softphone = 24,
        TAPI32 = 25,
        WelvoniaIP = 26,
        ALCATEL_CSTA = 27,
        Aastra_5000CtiCalisto = 28,
        Analogic = 29,
        DigitalInitializedByPbx = 30,
        PJSIP = 31,
        PLAIN = 32,
        SIPCTI = 33,
        Teams = 34,
        Web = 35,
        eVTI_POPC = 36,
        sipnoconfig = 37,
        // Not aliases of SIP/NA: an alias can become what ToString() returns for the original, and SIP is compared as text
        Sip = 38,
        PROTOCOL_SIP = Sip,
        sip = Sip,
        UNDEFINED = 39,
    }
}
