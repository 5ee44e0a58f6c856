namespace RaldaNo
{
    /// <summary>
    /// Contact sort orders; default is NameAsc.
    /// </summary>
    public enum ESortContact
    {
        NameAsc,
        NameDsc,
        TelAsc,
        TelDsc,
        CompanyAsc,
        CompanyDsc,
        AvailabilityAsc,
        AvailabilityDsc,
        CountTransfertAsc
    }
}
