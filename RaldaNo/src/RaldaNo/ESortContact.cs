/*
 * Defines contact sort orders: NameAsc through CountTransfertAsc take 0 to 8 implicitly, alias
 * names reuse those numbers, and the remaining members have explicit values from 9 to 31.
 */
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
        /// <summary>
        /// CountTransfertAsc gets 8 implicitly, so ExtensionAsc continues at 9; inserting a member
        /// above this line would shift every implicit value after it.
        /// </summary>
        CountTransfertAsc,
        // Other spellings used by callers
        AvailabilityDesc = AvailabilityDsc,
        /// <summary>
        /// An alias has the same number as its target, so turning that number back into text may
        /// give either name.
        /// </summary>
        CompanyDesc = CompanyDsc,
        NameDesc = NameDsc,
        TelDesc = TelDsc,
        COMPANY_ASC = CompanyAsc,
        COMPANY_DESC = CompanyDsc,
        DISPLAYNAME_ASC = NameAsc,
        DISPLAYNAME_DESC = NameDsc,
        PRESENCE_ASC = AvailabilityAsc,
        PRESENCE_DESC = AvailabilityDsc,

        // Used by callers; values follow the existing ones
        ExtensionAsc = 9,
        WithPresencePresent = 10,
        ExtensionDesc = 11,
        LASTCALL_DESC = 12,
        LASTNAME = 13,
        NameLastName = 14,
        Available = 15,
        CALL = 16,
        CHANGE_STATE = 17,
        FirstNumber = 18,
        Firstname = 19,
        HASVOICEMAIL_ASC = 20,
        HASVOICEMAIL_DESC = 21,
        LASTCALL_ASC = 22,
        LastNameABC = 23,
        Last_First_Name = 24,
        Lastname = 25,
        NameLastNameInv = 26,
        OneName = 27,
        OnlinePilot = 28,
        OrganizationName = 29,
        TalkDescDate = 30,
        WithPresenceAbsent = 31,
    }
}
