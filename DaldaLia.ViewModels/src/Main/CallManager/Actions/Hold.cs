/*
 * Puts a call on hold through the web service, the softphone or Akio. A second overload takes an
 * extra number, which only the web-service path uses, in place of the device number.
 */
using System;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class Hold : CActionCall
    {
        public Hold(string value) : base(value)
        {
        }

        public async override Task GoAsync(Telvirex.TWS.GenericClass.CGenericConnection genericConnection)
        {
            try
            {
                // Only this overload handles Akio; other types outside the three cases return.
                switch (GetCallActionType())
                {
                    default:
                        return;

                    case ECallActionType.WebService:
                        await CWebServicesManager.Instance.Toolkit.TWS_HoldCallAsync(TokenGuid, genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;

                    case ECallActionType.Softphone:
                        GetSoftphone().HoldCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;

                    case ECallActionType.Akio:
                        GetAkioUnified().HoldCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// The number argument replaces the connection's device number on the web-service path.
        /// </summary>
        public async override Task GoAsync(Telvirex.TWS.GenericClass.CGenericConnection genericConnection, string number)
        {
            try
            {
                switch (GetCallActionType())
                {
                    default:
                        return;

                    case ECallActionType.WebService:
                        // Sends number where the single-argument overload sends
                        // genericConnection.m_deviceNumber.
                        await CWebServicesManager.Instance.Toolkit.TWS_HoldCallAsync(TokenGuid, genericConnection.m_connectionId, number);
                        break;

                    case ECallActionType.Softphone:
                        // The softphone ignores number and uses the connection's own device
                        // number.
                        GetSoftphone().HoldCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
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
