namespace TWS_Security
{
    using RaldaNo;

    /// <summary>
    /// Creates access keys for a server, scoped per user unless another scope is given.
    /// </summary>
    public interface IApiKeysManager
    {
        /// <summary>
        /// string serverName, EApiKeyScope scope = EApiKeyScope.USER, string application = null
        /// </summary>
        string CreateApi(string serverName, EApiKeyScope scope = EApiKeyScope.USER, string application = null);

    }
}
