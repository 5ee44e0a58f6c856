/*
 * Holds a conference. On the web service it sends the same hold request as an ordinary call, while
 * the softphone uses a conference-specific hold. Any other action type does nothing.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// HoldConference
    /// </summary>
    internal class HoldConference : CActionCall
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HoldConference(string value) : base(value)
        {
        }

        /// <summary>
        /// GoAsync
        /// </summary>
        public async override Task GoAsync(CGenericConnection genericConnection)
        {
            try
            {
                switch (GetCallActionType())
                {
                    default:
                        return;

                    case ECallActionType.WebService:
                        // Identical to the web-service path in Hold, so the server sees no
                        // difference between holding a conference and holding a single call.
                        await CWebServicesManager.Instance.Toolkit.TWS_HoldCallAsync(TokenGuid, genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;

                    case ECallActionType.Softphone:
                        GetSoftphone().HoldConference(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
