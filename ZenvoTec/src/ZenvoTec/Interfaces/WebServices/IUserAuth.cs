using System.Threading.Tasks;

using DorsaLix;

namespace ZenvoTec.Interfaces.WebServices
{
    /// <summary>
    /// Holds only the token request, so a caller that only signs in can depend on this interface
    /// instead of the whole IUser.
    /// </summary>
    public interface IUserAuth
    {
        /// <summary>
        /// GetMyToken2
        /// </summary>
        /// <param name="apiKey"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        Task<CResult<CToken>> TWS_GetMyToken2Async(string apiKey, string username, string password);
    }
}
