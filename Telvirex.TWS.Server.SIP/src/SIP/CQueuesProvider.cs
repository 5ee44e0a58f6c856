/*
 * Keeps per-queue call engines for a SIP provider: CQueuesProvider holds the provider and a
 * thread-safe map from string keys to CCallQueueEngine instances, and each engine looks up its
 * CPhoneQueue record in the context database when it is built. Errors are reported through CLogger
 * along with the provider's host.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.SIP
{
    public class CCallQueueEngine
    {
        private CSIPProvider _Provider;
        private string _QueueId;
        private DorsaLix.CPhoneQueue _UserQueue;
        public CCallQueueEngine(CSIPProvider myProvider)
        {
            _Provider = myProvider;
            // FirstOrDefault leaves _UserQueue null when no CPhoneQueue has a Guid equal to
            // _QueueId.
            _UserQueue = CContext.Database.Queryable<CPhoneQueue>().Where(x => x.Guid == _QueueId).FirstOrDefault();
        }

        public void Start()
        {
            Task.Run(async () => { });
        }
        public void End()
        {
            Task.Run(async () => { });

        }
    }
    public class CQueuesProvider
    {
        readonly CSIPProvider _Provider;
        /// <summary>
        /// ConcurrentDictionary lets several threads add and read engines without extra locking.
        /// </summary>
        readonly ConcurrentDictionary<string, CCallQueueEngine> _CallQueues;
        public CQueuesProvider( CSIPProvider myProvider)
        {
            try
            {
                _Provider = myProvider;
                _CallQueues = new ConcurrentDictionary<string, CCallQueueEngine>();
            }catch(Exception exc)
            {
                // The null-conditional host lookup keeps the log call from throwing when no
                // provider is held.
                CLogger.Error(exc);
                CLogger.ErrorLog("", exc, "SIPProvider", true, _Provider?.host, exc.Message, exc.Source, exc.StackTrace);
            }
        }
        /// <summary>
        /// Sends the error to both CLogger outputs with the text "Error at &lt;method&gt;!"; for
        /// method "Start" that reads "Error at Start!".
        /// </summary>
        void LogError(Exception e, string method)
        {
            CLogger.Error(e,"Error at "+method+"!" ,_Provider?.host, e.Message);
            CLogger.ErrorLog("", e, "Error at " + method + "!", true, _Provider?.host, e.Message, e.Source, e.StackTrace);
        }
        public void Login()
        {
        }
        public void Stop()
        {
        }
        public void Start()
        {

            
        }

        
        public async Task<EError> ASTARIQueueDivertCall(string connectionId, string device, string szTo)
        {
          
            return EError.NOERROR;
        }
    }
}
