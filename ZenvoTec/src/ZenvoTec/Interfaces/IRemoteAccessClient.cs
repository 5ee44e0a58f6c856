using System.Threading.Tasks;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Remote access to human interaction unit.
    /// </summary>
    public interface IRemoteAccessClient
    {
        /// <summary>
        /// Session uri, empty string if session has not yet started.
        /// </summary>
        string SessionUrl { get; }

        /// <summary>
        /// Start the remote client.
        /// </summary>
        /// <param name="hosturl"></param>
        Task<string> Start(string hosturl);

        /// <summary>
        /// Stop the current remote client session.
        /// </summary>
        void Stop();
    }
}
