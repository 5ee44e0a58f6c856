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
        DAV
    }
}
