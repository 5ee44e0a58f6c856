/*
 * Hangs up a call. The web service clears the connection, the softphone releases it and turns
 * speaker mode off, and Akio releases it. Any other type does nothing.
 */
using System;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// Release
    /// </summary>
    internal class Release : CActionCall
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Release(string value) : base(value)
        {
        }

        /// <summary>
        /// GoAsync
        /// </summary>
        public async override Task GoAsync(Telvirex.TWS.GenericClass.CGenericConnection genericConnection)
        {
            try
            {
                switch (GetCallActionType())
                {
                    default:
                        return;

                    case ECallActionType.WebService:
                        await CWebServicesManager.Instance.Toolkit.TWS_ClearConnectionAsync(TokenGuid, genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;

                    case ECallActionType.Softphone:
                        GetSoftphone().ReleaseCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        // Speaker mode is reset only on the softphone path.
                        GetSoftphone().SpeakerCallMode(false);
                        break;

                    case ECallActionType.Akio:
                        GetAkioUnified().ReleaseCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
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
