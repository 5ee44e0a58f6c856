using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using ZenvoTec;

namespace DaldaLia.ViewModels.Main.CallManager
{
    /// <summary>
    /// A call action run with whatever the caller supplies: nothing, a number, a contact, a live or
    /// queued connection, or two connections.
    /// </summary>
    public interface ICallAction
    {

        Task GoAsync();

        /// <summary>
        /// Go on this number
        /// </summary>
        /// <param name="number"></param>
        Task GoAsync(string number);

        /// <summary>
        /// Go on this contact
        /// </summary>
        ///<param name="contact">Contact to call </param>
        ///<param name="number">The supplied number</param>
        Task GoAsync(string number, CContactExt contact);

        Task GoAsync(CGenericConnection genericConnection);
        Task GoAsync(CGenericConnection genericConnection, string number);
        Task GoAsync(CGenericQueueConnection genericQueueConnection, string number);
        /// <summary>
        /// Acts between two existing connections.
        /// </summary>
        Task GoAsync(CGenericConnection sourceConnection, CGenericConnection destinationConnection);
    }
}
