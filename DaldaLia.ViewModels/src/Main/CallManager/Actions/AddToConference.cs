/*
 * Adds a connection to a conference through the softphone, passing the connection's id and device
 * number. The synchronous and asynchronous entry points run the same steps. Any failure, including
 * a softphone that was never registered, is logged and not thrown.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class AddToConference : CActionCall
    {
        public AddToConference(string value) : base(value)
        {
        }

        public override void Go(CGenericConnection genericConnection)
        {
            try
            {
                // Only the SOFTPHONE channel is handled; for CTI, ACTION, GSM or any other type
                // the call returns without doing anything.
                if (GetCallActionType() == ECallActionType.SOFTPHONE)
                {
                    GetSoftphone().AddToConference(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return;
        }

        public override async Task GoAsync(CGenericConnection genericConnection)
        {
            try
            {
                if (GetCallActionType() == ECallActionType.SOFTPHONE)
                {
                    GetSoftphone().AddToConference(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return;
        }
    }
}
