/*
 * User import sources: thirteen members numbered implicitly from LDAP at 0 to A800 at 12.
 */
namespace RaldaNo
{
    public enum EUserImportType
    {
        LDAP,
        NEXSPAN,
        ASCOTEL,
        ERICSSON,
        A5000_INT,
        AD,
        CISCO,
        MDE,
        UC500,
        MXONECMG,
        ODBC,
        MXONEMP,
        A800
    }
}
