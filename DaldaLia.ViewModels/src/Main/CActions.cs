/*
 * Routes contact actions and UI commands to call operations and records who called whom. A single
 * shared instance exposes relay commands that are created on first access and then reused.
 * Message-driven and command-driven entry points start their async work through TaskMonitor.Create
 * and return without waiting. OnReceiveActionAsync reads the message content and picks a
 * CActionCall operation by the action kind, or forwards chat and contact actions elsewhere. The
 * OnSaveRelationCall overloads build a CRelationCall from a source connection and a destination,
 * and save it only in smart attendant mode.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Sharpnado.Tasks;
using System;
using System.Linq;
using System.Threading.Tasks;
using DorsaLix;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Main;
using DaldaLia.ViewModels.Main.CallManager;

namespace DaldaLia.ViewModels.Main
{
    public class CActions : ViewModelBase
    {
        private static readonly object _padlock = new object();
        /// <summary>
        /// Created when the type is initialised, so the getter's null branch runs only after the
        /// private setter has stored null.
        /// </summary>
        private static CActions _instance = new CActions();

        public static CActions Instance {
            get {
            // Double-checked locking: the outer test skips the lock in the usual case, and the
            // inner test stops two threads that both saw null from each creating an instance.
            if ( _instance == null) {
                lock (_padlock) {
                    if ( _instance == null) {
                        _instance = new CActions();
                    }
                }
            }
            return _instance;
        }

        private set {
            lock (_padlock)
            {
                _instance = value;
            }
        }
     }

        #region Commandes



        /// <summary>
        /// Each command field stays null until its property is first read, and that instance is
        /// kept afterwards.
        /// </summary>
        private RelayCommand<CActionCallParameter> _command_ActionCall;

        private RelayCommand<string> _command_MakeCall;
        private RelayCommand<string> _command_SendSms;

        public RelayCommand<string> Command_SendSms
        {
            get
            {
                if (_command_SendSms == null)
                {
                    _command_SendSms =
         new RelayCommand<string>(onActionSendSms);
                }

                return _command_SendSms;
            }
        }

        /// <summary>
        /// Starts the send through TaskMonitor.Create and returns at once, so the command never
        /// blocks the caller on the SMS send.
        /// </summary>
        private void onActionSendSms(string numero)
        {
            TaskMonitor.Create(() => {
                return onActionSendSmsAsync(numero);
            }
            );
            
        }

        private async Task onActionSendSmsAsync(string numero)
        {
            // The ISms service is looked up in the container on every send rather than being held.
            await SimpleIoc.Default.GetInstance<ISms>().send(numero);
            
        }


        #endregion Commandes

        #region Constructeurs


        #endregion Constructeurs

        #region Properties

        public RelayCommand<CActionCallParameter> Command_ActionCall
        {
            get
            {
                if (_command_ActionCall == null)
                {
                    _command_ActionCall =
         new RelayCommand<CActionCallParameter>(((callParameter) =>
        {
            // The parameter is passed to CActionCall.Run as it is, with no check here.
            CActionCall.Run(callParameter);
        }
       ));
                }

                return _command_ActionCall;
            }
        }

        public RelayCommand<string> Command_MakeCall
        {
            get
            {
                if (_command_MakeCall == null)
                {
                    _command_MakeCall = new RelayCommand<string>(
        async (number) =>    {
                        // Null or empty numbers are ignored. RelayCommand does not await the
                        // lambda, so the command returns before the call has been placed.
                        if (!string.IsNullOrEmpty(number))
                        {                           
                            await CActionCall.MakeCall.GoAsync(number);
                           
                        }
                    });
                }

                return _command_MakeCall;
            }
        }

        public void OnReceiveAction(NotificationMessage<CContactAction> obj)
        {
            // Fire-and-forget wrapper around OnReceiveActionAsync.
            TaskMonitor.Create(() =>
            {
                return OnReceiveActionAsync(obj);
            });
        }


        public async Task OnReceiveActionAsync(NotificationMessage<CContactAction> obj)
        {
            // A message whose content is null falls through and does nothing.
            CContactAction data = ((GenericMessage<CContactAction>)obj).Content;

            if (data != null)
            {
                switch (data.ContactAction)
                {
                    // For a divert, Data may be a queue connection, a plain connection or null. In
                    // every case data.Value is handed on as the second argument.
                    case EContactAction.DivertCall:
                        CGenericQueueConnection divertQueueConnection = data.Data as CGenericQueueConnection;
                        if (divertQueueConnection != null)
                        {
                            await CActionCall.DivertCall.GoAsync(divertQueueConnection, data.Value);

                        }
                        else
                        {
                            // A null Data means the first participant of the first incoming
                            // conversation, so at least one incoming conversation with a
                            // participant must exist. Any other non-null Data must be a
                            // CGenericConnection, or the cast throws.
                            await CActionCall.DivertCall.GoAsync(data.Data == null ? ViewModelLocator.Instance.Main.Communications.ConversationsIncoming[0].Participants[0].GenericConnection : (CGenericConnection)data.Data, data.Value);

                        }
                        break;

                    case EContactAction.StartCall:
                        // StartCall is served by InterceptCall, which gets only data.Value.
                        await CActionCall.InterceptCall.GoAsync(data.Value);
                        break;

                    case EContactAction.SingleStepTransfer:
                        // A null Data targets the first participant of the established
                        // conversation, which must exist.
                        await CActionCall.SingleStepTransfer.GoAsync(data.Data == null ? ViewModelLocator.Instance.Main.Communications.ConversationEstablished.Participants[0].GenericConnection : (CGenericConnection)data.Data, data.Value);
                        break;
                    case EContactAction.MakeCall:
                        // When Data carries a CContactExt, the contact goes with the number.
                        // Otherwise only data.Value is dialled.
                        CContactExt contactMakeCall = data.Data as CContactExt;
                        if (contactMakeCall != null)
                        {                           
                          
                            await CActionCall.MakeCall.GoAsync(data.Value, contactMakeCall);
                        }
                        else
                        {                            
                                await CActionCall.MakeCall.GoAsync(data.Value);
                          
                        }
                        break;
                    // Both chat actions send the whole CContactAction through the same messenger
                    // channel.
                    case EContactAction.OpenChatConversation:
                    case EContactAction.CreateChatConversation:
                        CMessengerManager.CONVERSATION_OPEN_CONVERSATION.Send(data);
                        break;
                    case EContactAction.OpenContact:
                        // Data must be a CContactExt, or the cast throws.
                        ViewModelLocator.Instance.ContactsManager.ContactsManager.Command_OpenContactFromCall.Execute((CContactExt)data.Data);
                        break;
                }
            }

        }
        #endregion

        #region save
        /// <summary>
        /// Fire-and-forget wrapper around the async overload with the same arguments.
        /// </summary>
        public void OnSaveRelationCall(CGenericConnection sourceConnection, CGenericConnection destinationConnection)
        {
            TaskMonitor.Create(() => {
                return OnSaveRelationCallAsync(sourceConnection, destinationConnection);
            }
            );
            
        }

        public async Task OnSaveRelationCallAsync(CGenericConnection sourceConnection, CGenericConnection destinationConnection)
        {
            // Outside smart attendant mode no relation is built or saved.
            if (ViewModelLocator.IsSmartAttendant)
            {
                CRelationCall relation = new CRelationCall();
                // FromGuid is set only when the first user is a CContact with a non-empty
                // DirectoryGuid. The cast assumes m_Users[0] is a CContact.
                if (sourceConnection.m_Users != null && sourceConnection.m_Users.Length > 0 && sourceConnection.m_Users[0] != null && ((CContact)sourceConnection.m_Users[0]).DirectoryInfos != null && !string.IsNullOrEmpty(((CContact)sourceConnection.m_Users[0]).DirectoryInfos.DirectoryGuid))
                {
                    relation.FromGuid = ((CContact)sourceConnection.m_Users[0]).PersonGuid;
                }
                // Read without the checks above, so the source connection must have at least one
                // user.
                relation.FromNumber = sourceConnection.m_Users[0].m_publicUserNumber;
                if (destinationConnection.m_Users != null && destinationConnection.m_Users.Length > 0 && destinationConnection.m_Users[0] != null && ((CContact)destinationConnection.m_Users[0]).DirectoryInfos != null && !string.IsNullOrEmpty(((CContact)destinationConnection.m_Users[0]).DirectoryInfos.DirectoryGuid))
                {
                    relation.ToGuid = ((CContact)destinationConnection.m_Users[0]).PersonGuid;
                }
                relation.ToNumber = destinationConnection.m_Users[0].m_publicUserNumber;
                // The relation is handed to RelationCallManager with whichever GUIDs were found. A
                // missing GUID stays at its default.
                await TWS_Manager.CTwsManager.RelationCallManager.Save(relation);
            }

        }

        public void OnSaveRelationCall(CGenericConnection sourceConnection, string number)
        {

            // Same as the connection overload, but the destination is only a number.
            TaskMonitor.Create(() => {
                return OnSaveRelationCallAsync(sourceConnection, number);
            }
           ); 
            
        }

        public async Task  OnSaveRelationCallAsync(CGenericConnection sourceConnection, string number)
        {
            if (ViewModelLocator.IsSmartAttendant)
            {
                CRelationCall relation = new CRelationCall();
                if (sourceConnection.m_Users != null && sourceConnection.m_Users.Length > 0 && sourceConnection.m_Users[0] != null && ((CContact)sourceConnection.m_Users[0]).DirectoryInfos != null && !string.IsNullOrEmpty(((CContact)sourceConnection.m_Users[0]).DirectoryInfos.DirectoryGuid))
                {
                    relation.FromGuid = ((CContact)sourceConnection.m_Users[0]).PersonGuid;
                }
                relation.FromNumber = sourceConnection.m_Users[0].m_publicUserNumber;
                // The destination person is the first one with a phone whose Value equals number
                // exactly. If there is no match, ToGuid is left unset while ToNumber is still
                // stored.
                CContactExt dest = TWS_Manager.CTwsManager.PeopleManager.GetPeople().FirstOrDefault(c => c.Contact.Phones.FirstOrDefault(u => u.Value == number) != null);
                if (dest != null)
                {
                    relation.ToGuid = dest.Contact.PersonGuid;
                }
                relation.ToNumber = number;
                await TWS_Manager.CTwsManager.RelationCallManager.Save(relation);
            }
        }

        

        #endregion
    }
}
