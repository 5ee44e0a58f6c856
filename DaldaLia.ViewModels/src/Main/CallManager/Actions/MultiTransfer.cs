/*
 * Transfers one call to another. With only a destination, the source is the currently established
 * conversation. The two-connection overload sends the transfer through the web service or the
 * softphone and then records the relation between the two connections.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class MultiTransfer : CActionCall
    {
        public MultiTransfer(string value) : base(value)
        {
        }

        public async override Task GoAsync(CGenericConnection genericConnection)
        {
            try
            {
                // A null established conversation means there is nothing to transfer from.
                var conversation = ViewModelLocator.Instance.Main.Communications.ConversationEstablished;

                if (conversation is not null)
                {
                    await GoAsync(conversation.Participants[0].GenericConnection, genericConnection);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public async override Task GoAsync(CGenericConnection sourceConnection, CGenericConnection destinationConnection)
        {
            try
            {
                CLogger.Trace("GetCallActionType " + GetCallActionType().ToString());

                switch (GetCallActionType())
                {
                    // Unlike most actions here, an unmatched type breaks instead of returning, so
                    // the relation below is still saved.
                    default:
                        break;

                    case ECallActionType.WebService:
                        // Logs both ids and device numbers before the request.
                        CLogger.Trace("Webservice Call sourceId " + sourceConnection.m_connectionId + " - sourceDeviceNumber " + sourceConnection.m_deviceNumber + " - DestId " + destinationConnection.m_connectionId + " - DestDeviceNumber " + destinationConnection.m_deviceNumber);
                        await CWebServicesManager.Instance.Toolkit.TWS_TransferCallAsync(TokenGuid, sourceConnection.m_connectionId, sourceConnection.m_deviceNumber, destinationConnection.m_connectionId, destinationConnection.m_deviceNumber);
                        break;

                    case ECallActionType.Softphone:
                        GetSoftphone().TransferCall(sourceConnection.m_connectionId, sourceConnection.m_deviceNumber, destinationConnection.m_connectionId, destinationConnection.m_deviceNumber);
                        break;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            // Sits outside the try, so it runs for every action type and even after a transfer
            // error was logged, with destination first and source second.
            CActions.Instance.OnSaveRelationCall(destinationConnection, sourceConnection);
        }
    }
}
