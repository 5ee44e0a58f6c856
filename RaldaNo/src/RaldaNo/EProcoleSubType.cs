namespace RaldaNo
{
    /// <summary>
    /// Protocol sub-variants, numbered implicitly; appending keeps existing values stable.
    /// </summary>
    public enum EProcoleSubType
    {
        vtixml,
        cstap1,
        cstap2,
        cstap3,
        mitel,
        cisco,
        atpc3,
        cstap3XmlCme,
        cstap3XmlEd3,
        cstap3XmlEd4,
        Yealink,
        AastraPhone,
        Android,

        // Used by callers; values follow the existing ones
        eModeNormalPopc = 13,
    }
}
