using System.Threading.Tasks;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Sends to a single recipient number.
    /// </summary>
    public interface ISms
    {
        /// <summary>
        /// Send a sms :-).(AndroidOnly).
        /// </summary>
        ///<param name="recipient">Number to send sms</param>
        Task send(string recipient);
    }
}
