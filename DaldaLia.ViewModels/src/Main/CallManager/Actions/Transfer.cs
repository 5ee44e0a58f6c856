/*
 * Transfers a call between two connections through whichever backend GetCallActionType reports:
 * the web-service toolkit, the softphone or the unified client. The one-connection overload finds
 * the conversation for that connection, picks a destination from the other conversations and hands
 * both to the two-connection overload. That overload performs the transfer and then records the
 * relation between the calls. Every entry point logs and swallows its own exceptions, so callers
 * only see a completed task.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using TWS_Logger;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using DaldaLia.ViewModels.Conversation;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class Transfer : CActionCall
    {
        public Transfer(string value) : base(value) { }

        public override async Task GoAsync(string number)
        {
            try
            {
                // Only the first conversation in RINGING state is used; when none is ringing, the
                // method returns without doing anything.
                var conversation = ViewModelLocator.Instance.Main.Communications.AllConversations
                    .FirstOrDefault(u => u.CcoState == ECCoState.RINGING) as CConversation;
                if (conversation is null)
                    return;

                await GoAsync(conversation.Participants[0].GenericConnection, number);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public override async Task GoAsync(CGenericConnection genericConnection, string number)
        {
        }

        public override async Task GoAsync(CGenericConnection genericConnection)
        {
            try
            {
                var callActionType = GetCallActionType();

                // Conversations are matched by connection id. When none matches, only the debug
                // lines run and no transfer is attempted.
                var conv = ViewModelLocator.Instance.Main.Communications.AllConversations.FirstOrDefault(u => u.ConnectionId == genericConnection.m_connectionId);
                CLogger.Debug($"connId = {genericConnection.m_connectionId} null?={(conv != null).ToString()} callActionType={callActionType.ToString()}");
                CLogger.Trace(conv?.ToString() ?? "");

                if (conv != null)
                {
                    switch (callActionType)
                    {
                        case ECallActionType.WEBSERVICE:

                            // more than 2 conversations
                            if (ViewModelLocator.Instance.Main.Communications.AllConversations.Count > 2)
                            {
                                // is transfering the active conversation to the en conversation HOLD by using the DEFAULT DEVICE
                                CLogger.Trace("TWS_TransferCallActiveByDefaultDeviceAsync");
                                // With three or more conversations, no destination is chosen here.
                                // The server is asked to transfer the active call using the
                                // default device, and only the token is sent.
                                await CWebServicesManager.Instance.Toolkit
                                    .TWS_TransferCallActiveByDefaultDeviceAsync(TokenGuid);
                            }
                            else
                            {
                                // is there another conversation ?
                                var conv2 = ViewModelLocator.Instance.Main.Communications.AllConversations.LastOrDefault(u => u.ConnectionId != genericConnection.m_connectionId);
                                // conv2 is the last conversation whose connection differs from the
                                // source. For example, with conversations A (the source) and B, it
                                // is B. When the source is the only conversation, it is null and
                                // nothing is transferred.
                                if (conv2 != null)
                                {
                                    CLogger.Debug($"conv. to transfer devNber={conv2.Participants[0]?.GenericConnection?.m_deviceNumber ?? ""} connId={conv2.Participants[0]?.GenericConnection?.m_connectionId ?? ""}");
                                    await GoAsync(genericConnection, conv2.Participants[0].GenericConnection);
                                }
                            }
                            break;
                        case ECallActionType.VOIP:

                            CLogger.Trace("GetCallActionType=VOIP");
                            //is there an Held Connection?
                            var convsHeld = ViewModelLocator.Instance.Main.Communications.ConversationsHeld.ToArray();
                            // The transfer happens only when exactly one conversation is held;
                            // with none or several held, the case ends without action.
                            if (convsHeld.Count() == 1)
                                await GoAsync(genericConnection, convsHeld[0].Participants[0].GenericConnection);
                            break;
                        case ECallActionType.UNIFIED:

                            CLogger.Trace("GetCallActionType=UNIFIED");
                            //is there an Held Connection?
                            var conversationsHeld = ViewModelLocator.Instance.Main.Communications.ConversationsHeld.ToArray();
                            // The same rule as the VOIP branch applies: exactly one held
                            // conversation is needed, or no transfer is made.
                            if (conversationsHeld.Count() == 1)
                                await GoAsync(genericConnection, conversationsHeld[0].Participants[0].GenericConnection);
                            break;
                    }
                }

                // This end line is logged whether or not a matching conversation was found.
                CLogger.Debug($"end connId = {genericConnection.m_connectionId}");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public override async Task GoAsync(CGenericConnection sourceConnection, CGenericConnection destinationConnection)
        {
            try
            {
                var callActionType = GetCallActionType();
                // Null-conditional operators keep this trace from throwing when a connection is
                // null. The switch below dereferences both connections, so a null connection there
                // ends in the catch block.
                CLogger.Trace($"GetCallActionType {callActionType} src.connId={sourceConnection?.m_connectionId ?? ""} - srcDevice={sourceConnection?.m_deviceNumber ?? ""} - DestId={destinationConnection?.m_connectionId ?? ""} - DestDeviceNumber={destinationConnection?.m_deviceNumber ?? ""}");
                switch (callActionType)
                {
                    case ECallActionType.WEBSERVICE:
                        CLogger.Trace("Webservice Call src.connId=" + sourceConnection?.m_connectionId);
                        await CWebServicesManager.Instance.Toolkit.TWS_TransferCallAsync(TokenGuid, sourceConnection.m_connectionId, sourceConnection.m_deviceNumber, destinationConnection.m_connectionId, destinationConnection.m_deviceNumber);
                        break;
                    case ECallActionType.VOIP:
                        GetSoftphone().TransferCall(sourceConnection.m_connectionId, sourceConnection.m_deviceNumber, destinationConnection.m_connectionId, destinationConnection.m_deviceNumber);
                        break;
                    case ECallActionType.UNIFIED:
                        // The unified client receives only the two connection ids, while the other
                        // backends also get the device numbers.
                        GetAkioUnified().TransferCall(sourceConnection.m_connectionId, destinationConnection.m_connectionId);
                        break;
                }
                // This runs after the switch for every action type, including one that matches no
                // case, but it is skipped when the transfer call throws. The destination
                // connection is passed first and the source second.
                CActions.Instance.OnSaveRelationCall(destinationConnection, sourceConnection);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
