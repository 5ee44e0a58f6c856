/*
 * Takes a held call off hold by sending the retrieve request for one connection to the backend
 * that GetCallActionType selects, with errors logged rather than thrown.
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
    internal class UnHold : CActionCall
    {
        public UnHold(string value) : base(value) { }

        public override async Task GoAsync(CGenericConnection genericConnection)
        {
            try
            {
                var action = GetCallActionType();
                switch (action)
                {
                    case ECallActionType.WEBSERVICE:
                        // The web-service path awaits the toolkit's retrieve request with the
                        // session token, connection id and device number, while the softphone and
                        // unified calls below are synchronous. Action types without a case do
                        // nothing.
                        await CWebServicesManager.Instance.Toolkit.TWS_RetrieveCallAsync(TokenGuid, genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;
                    case ECallActionType.VOIP:
                        GetSoftphone().UnHoldCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;
                    case ECallActionType.UNIFIED:
                        GetAkioUnified().UnHoldCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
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
