/*
 * Sends a DTMF digit on a given connection through the softphone when the call action is of the
 * Action kind.
 */
using System;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using ZenvoTec.Enums;
using DaldaLia.ViewModels.Main.CallManager;

namespace DaldaLia_Mobile.ViewModels.Main.CallManager.Actions
{
    internal class SendDtmf : CActionCall
    {
        public SendDtmf(string value) : base(value)
        {
        }


        public override void Go(CGenericConnection genericConnection, string code)
        {
            try
            {
                switch (this.GetCallActionType())
                {
                    case ECallActionType.Action:
                        // Because of int.Parse, "5" sends 5, but "*", "#", empty or null input
                        // throws and is caught below, so nothing is sent and only a log entry
                        // remains.
                        this.GetSoftphone().SendDTMF(genericConnection.m_connectionId, int.Parse(code));
                        break;
                    case ECallActionType.Hook:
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
