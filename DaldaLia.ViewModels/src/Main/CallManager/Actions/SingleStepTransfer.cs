/*
 * Transfers a call to a number in one step. The string overload picks the first conversation in
 * the Ringing state. The connection overload dispatches to the web service, the softphone or Akio
 * and then records the relation between the connection and the number.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Linq;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Enums;
using DaldaLia.ViewModels.Conversation;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// SingleStepTransfer
    /// </summary>
    internal class SingleStepTransfer : CActionCall
    {

        /// <summary>
        /// SingleStepTransfer
        /// </summary>
        public SingleStepTransfer(string value) : base(value)
        {
        }

        /// <summary>
        /// GoAsync
        /// </summary>
        public async override Task GoAsync(string number)
        {
            try
            {
                // Only the first ringing conversation is used; when there is none, nothing
                // happens.
                if (ViewModelLocator.Instance.Main.Communications.AllConversations.FirstOrDefault(u => u.CcoState == RaldaNo.ECCoState.Ringing) is CConversation conversation)
                {
                    await GoAsync(conversation.Participants[0].GenericConnection, number);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// GoAsync
        /// </summary>
        public async override Task GoAsync(CGenericConnection genericConnection, string number)
        {
            try
            {
                // There is no default case, so other types skip the switch but still reach the
                // relation save below.
                switch (GetCallActionType())
                {
                    case ECallActionType.WebService:
                        await CWebServicesManager.Instance.Toolkit.TWS_SingleStepTransAsync(TokenGuid, genericConnection.m_connectionId, genericConnection.m_deviceNumber, number);
                        break;

                    case ECallActionType.Softphone:
                        GetSoftphone().SingleStepTransfer(genericConnection.m_connectionId, genericConnection.m_deviceNumber, number);
                        break;

                    case ECallActionType.Akio:
                        // Akio receives no device number, only the connection id and target.
                        GetAkioUnified().SingleStepTransfer(genericConnection.m_connectionId, number);
                        break;
                }

                // Runs after any switch outcome as long as no exception was thrown.
                CActions.Instance.OnSaveRelationCall(genericConnection, number);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
