/*
 * List types run from 0 to 4, and several alias names share them; for example, Normal, Basic and
 * standard are all 0. Further types run explicitly from 5 to 15.
 */
namespace RaldaNo
{
    public enum ETypeList
    {
        NORMAL,
        ALLCONTACTS,
        RELATIONSCALLS,
        STATS,
        USERS,
        // Other spellings used by callers
        Normal = NORMAL,
        Basic = NORMAL,
        USER = USERS,
        /// <summary>
        /// TwoConnect shares the value of ALLCONTACTS, which is 1.
        /// </summary>
        TwoConnect = ALLCONTACTS,
        standard = NORMAL,
        caller = RELATIONSCALLS,
        Caller = RELATIONSCALLS,
        RelationsCalls = RELATIONSCALLS,

        // Used by callers; values follow the existing ones
        Directory = 5,
        Statique = 6,
        Suggest = 7,
        CONTACTS_ANNUAIRE = 8,
        Agent = 9,
        CALLLOGSTOCONTACTS = 10,
        COLLEAGUES = 11,
        News = 12,
        PERSONAL = 13,
        Public = 14,
        TypePublic = 15,
    }
}
