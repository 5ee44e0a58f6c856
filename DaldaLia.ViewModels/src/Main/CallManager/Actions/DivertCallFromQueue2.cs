/*
 * Diverts a queued call by calling the web service without a caller number. On the softphone
 * action type it then looks up the queue and the waiting contact by device number and connection
 * id and performs a local divert with that contact's connection.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// DivertCallFromQueue2
    /// </summary>
    internal class DivertCallFromQueue2 : CActionCall
    {
        /// <summary>
        /// DivertCallFromQueue2
        /// </summary>
        public DivertCallFromQueue2(string value) : base(value)
        {
        }

        /// <summary>
        /// GoAsync
        /// </summary>
        public async override Task GoAsync(string connectionId, string deviceFrom, string phoneTo)
        {
            try
            {
                // Always sent first, whatever the action type.
                await CWebServicesManager.Instance.Toolkit.TWS_DivertCallFromQueueAsync(TokenGuid, connectionId, deviceFrom, phoneTo);

                if (GetCallActionType() == ECallActionType.Softphone)
                {
                    // Both lookups take the first match; the queue is matched on device number and
                    // the contact on connection id.
                    var queue = ViewModelLocator.Instance.Main.CallQueues.AllCallQueues.Where(q => q.PhoneQueue.Device.Number == deviceFrom).FirstOrDefault();
                    var contact = queue.WaitingContacts.Where(wc => wc.Connection.m_connectionId == connectionId).FirstOrDefault();

                    GetSoftphone().DivertCallFromQueue(deviceFrom, phoneTo, contact.Connection);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
