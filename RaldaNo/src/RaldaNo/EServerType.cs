namespace RaldaNo
{
    /// <summary>
    /// External server kinds, numbered from zero by declaration order.
    /// </summary>
    public enum EServerType
    {
        IMAP_EXCHANGE,
        EXCHANGE,
        EXCHANGE2010,
        IMAP_LOTUS,
        LOTUS,
        SMTP,
        SALESFORCE,
        MXONECMG,
        GOOGLEAPPS,
        XMPP,
        OUTLOOK,
        ZIMBRA,
        DAV,

        // Used by callers; own values, as names are parsed and printed (Enum.Parse, ToString)
        GENERIC = 13,
        LYNC = 14,
        TEAMS = 15,
        WEBEX = 16,
        Outlook = 17,
        GOOGLE = 18,
        Zimbra = 19,
        eZimbra = 20,
        CollaborationServer = 21,
        Exchange = 22,
        GoogleAppsUsers = 23,
        OFFICE365 = 24,
        OutlookUsers = 25,
        exchange = 26,
    }
}
