namespace TelveLia
{
    /// <summary>
    /// Microsoft identity platform values used by CGraphClient.
    /// </summary>
    public static class GraphApi
    {
        /// <summary>
        /// Scope of the app-only (client credentials) token: every application permission granted
        /// to the app on Microsoft Graph.
        /// </summary>
        public const string Ressources = "https://graph.microsoft.com/.default";

        /// <summary>
        /// Authority of the username/password flow, which works only with work or school accounts.
        /// </summary>
        public const string Authority = "https://login.microsoftonline.com/organizations";

        /// <summary>
        /// Suffix turning a resource address (CDirectory.Table) into the scope of its default
        /// permissions.
        /// </summary>
        public const string Default = "/.default";
    }

    /// <summary>
    /// Settings of the Graph client.
    /// </summary>
    public static class CSettings
    {
        /// <summary>
        /// Scheme of the Authorization header sent with the access token.
        /// </summary>
        public const string TOKEN_TYPE = "Bearer";
    }
}
