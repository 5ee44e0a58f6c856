/*
 * Removes the local party from a conference. The web-service path clears the connection by id and
 * device number, and the softphone path calls its conference-specific drop; any other action type
 * does nothing.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class DropConference : CActionCall
    {
        public DropConference(string value) : base(value)
        {
        }

        public async override Task GoAsync(CGenericConnection genericConnection)
        {
            try
            {
                switch (GetCallActionType())
                {
                    default:
                        return;

                    case ECallActionType.WebService:
                        // Uses the same clear-connection request as the web-service path of
                        // Release.
                        await CWebServicesManager.Instance.Toolkit.TWS_ClearConnectionAsync(TokenGuid, genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;

                    case ECallActionType.Softphone:
                        GetSoftphone().DropConference(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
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
