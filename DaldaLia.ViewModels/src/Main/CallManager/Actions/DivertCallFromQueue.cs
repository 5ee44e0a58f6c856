/*
 * Diverts a call waiting in a queue to a phone. It first resolves the caller's public number from
 * the matching queue's waiting contacts. It then always asks the web service to divert, passing
 * that caller number, which may be null. On the softphone action type it also performs one or two
 * local diverts.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// DivertCallFromQueue
    /// </summary>
    internal class DivertCallFromQueue : CActionCall
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DivertCallFromQueue(string value) : base(value)
        {
        }

        /// <summary>
        /// GoAsync
        /// </summary>
        public async override Task GoAsync(string connectionId, string deviceFrom, string phoneTo)
        {
            try
            {
                CLogger.Debug("Start => DivertCallFromQueue");

                // szCaller stays null when either the queue or the waiting contact is not found.
                string szCaller = null;
                CQueueWaitingContacts contact=null;

                // The queue is matched on its device number equal to deviceFrom, and the first
                // match is used.
                var queue = ViewModelLocator.Instance.Main.CallQueues.AllCallQueues.Where(q => q.PhoneQueue.Device.Number == deviceFrom).FirstOrDefault();
                if (queue != null)
                {
                    CLogger.Debug($"queue => {queue}");

                    // The waiting contact is matched on connection id within that queue.
                    contact = queue.WaitingContacts.Where(wc => wc.Connection.m_connectionId == connectionId).FirstOrDefault();
                    if (contact != null)
                    {
                        CLogger.Debug($"contact => {contact}");
                        szCaller = contact.Connection.m_Users.m_publicUserNumber;
                    }
                }
                
                // This web-service call runs for every action type and before any softphone work.
                await CWebServicesManager.Instance.Toolkit.TWS_DivertCallFromQueue2Async(TokenGuid, connectionId, deviceFrom, phoneTo, szCaller);

                if (GetCallActionType() == ECallActionType.Softphone)
                {
                    CLogger.Debug("Decroché auto 1er DivertCallFromQueue");

                    // The first local divert goes from the queue device to phoneTo, using the
                    // connection of the contact found above.
                    GetSoftphone().DivertCallFromQueue(deviceFrom, phoneTo, contact.Connection);

                    // The second divert runs only when a caller number was resolved, and it uses
                    // that number as the source.
                    if (szCaller != null)
                    {
                        CLogger.Debug("2eme DivertCallFromQueue");

                        GetSoftphone().DivertCallFromQueue(szCaller, phoneTo, contact.Connection);
                    }
                }

                CLogger.Debug("End => DivertCallFromQueue");
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
