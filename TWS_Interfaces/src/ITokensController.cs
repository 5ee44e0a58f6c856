/*
 * Declares token operations: getting a token from username and password, resolving a token to its
 * user or user guid, the reverse lookup by user guid, and checking a token guid.
 */
using RaldaNo;
using DorsaLix;


namespace TWS_Interfaces
{
    public interface ITokensController
    {
        string MOBILE_TOKEN { get; }
        string MAGIC_TOKEN { get; }
        string ADMIN_TOKEN { get; }

        /// <summary>
        /// GetMyToken returns a bare CToken, while GetMyToken2 adds an apiKey and wraps the result
        /// in CResult; forceNoneAuthentication defaults to false in both.
        /// </summary>
        CToken GetMyToken(string username, string password, bool forceNoneAuthentication = false);
        CResult<CToken> GetMyToken2(string apiKey, string username, string password, bool forceNoneAuthentication = false);
        CResult<CToken> GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username);
        /// <summary>
        /// useCache defaults to true in both token lookups, so callers opt out by passing false.
        /// </summary>
        CContact GetUserByToken(string guidToken, bool useCache = true);
        string GetUserGuidByToken(string guidToken, bool useCache = true);
        CToken GetTokenByUser(string guidUser);
        CContact GetUserByUsername(string username);
        CResult<CToken> CheckToken(string tokenGuid);
    }
}
