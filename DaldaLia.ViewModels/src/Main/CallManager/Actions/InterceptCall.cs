/*
 * Intercepts a call ringing on another number and brings it to CurrentNumber. Blacklisted numbers
 * are ignored. On the softphone type it does a local queue divert and also calls the queued-divert
 * web service; otherwise it uses the intercept web service.
 */
using System;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// InterceptCall
    /// </summary>
    internal class InterceptCall : CActionCall
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public InterceptCall(string value) : base(value)
        {
        }

        public async override Task GoAsync(string number)
        {
            try
            {
                if (CBlacklist.Contains(number))
                {
                    return;
                }

                if (GetCallActionType() == ECallActionType.Softphone)
                {
                    // The number is the source and CurrentNumber the target, and no connection is
                    // passed.
                    GetSoftphone().DivertCallFromQueue(number, CurrentNumber, null);
                    // Also call webservice to because of Lync
                    await CWebServicesManager.Instance.Toolkit.TWS_DivertCallQueuedAsync(TokenGuid, number, CurrentNumber);
                }
                else
                {
                    // Argument order here is CurrentNumber first, then the number being
                    // intercepted.
                    await CWebServicesManager.Instance.Toolkit.TWS_InterceptCallAsync(TokenGuid, CurrentNumber, number);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
