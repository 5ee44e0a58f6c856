/*
 * Resumes a held conference for one connection through the web-service toolkit or the softphone.
 * Other action types, including the unified client, fall through the switch without effect.
 */
using System;
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Messaging;
using TWS_Logger;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class UnholdConference : CActionCall
    {
        public UnholdConference(string value) : base(value) { }

        public override async Task GoAsync(CGenericConnection genericConnection)
        {
            try
            {
                var action = GetCallActionType();
                switch (action)
                {
                    case ECallActionType.WEBSERVICE:
                        // The web-service path sends the same retrieve request as a single-call
                        // unhold; only the softphone has a separate conference call. Failures are
                        // logged and swallowed.
                        await CWebServicesManager.Instance.Toolkit.TWS_RetrieveCallAsync(TokenGuid, genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;
                    case ECallActionType.VOIP:
                        GetSoftphone().UnHoldConference(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
