/*
 * Rejects an incoming call through the softphone or Akio, using the connection id and device
 * number. There is no web-service case, so that type and any other do nothing.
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
    /// Reject
    /// </summary>
    internal class Reject : CActionCall
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Reject(string value) : base(value)
        {
        }

        public async override Task GoAsync(CGenericConnection genericConnection)
        {
            try
            {
                // An unmatched type, including web service, returns here.
                switch (GetCallActionType())
                {
                    default:
                        return;

                    case ECallActionType.Softphone:
                        GetSoftphone().RejectCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
                        break;

                    case ECallActionType.Akio:
                        GetAkioUnified().RejectCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber);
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
