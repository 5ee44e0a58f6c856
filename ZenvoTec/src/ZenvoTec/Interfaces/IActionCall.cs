using System.Threading.Tasks;
using RaldaNo;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Enables the call on devices that have the tools
    /// </summary>
    public interface IActionCall
    {
        /// <summary>
        /// For mobile it is necessary to call an intent
        /// (https://stackoverflow.com/questions/2380773/make-calls-without-showing-the-dialer-screen)
        /// whose display androïd and therefore picking the number makes a call without going through the interface of the phone.
        /// </summary>
        /// <param name="numero"></param>
        Task CallInPhone(string numero);
    }
}
