/*
 * Diverts a call to another number. The string-only entry point picks the first conversation in
 * the Conversation state and forwards its first participant's connection to the connection
 * overload. That overload sends the divert through the web service or the softphone, depending on
 * the action type. The queue-connection overload always uses the web service and authenticates
 * with a super token instead of the usual token. Every overload first drops any number found in
 * the blacklist.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Linq;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using DaldaLia.ViewModels.Conversation;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class DivertCall : CActionCall
    {
        public DivertCall(string value) : base(value)
        {
        }

        /// <summary>
        /// Entry point used when only the target number is known; the source call is inferred.
        /// </summary>
        public async override Task GoAsync(string number)
        {
            try
            {
                if (CBlacklist.Contains(number))
                {
                    return;
                }

                // Only the first conversation whose state is Conversation is diverted; when none
                // matches, nothing happens.
                if (ViewModelLocator.Instance.Main.Communications.AllConversations.FirstOrDefault(u => u.CcoState == RaldaNo.ECCoState.Conversation) is CConversation conversation)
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
        /// Diverts a known connection, passing its connection id and device number along with the
        /// target.
        /// </summary>
        public async override Task GoAsync(CGenericConnection genericConnection, string number)
        {
            try
            {
                // Checked again here because this overload can be called directly, not only
                // through the string overload.
                if (CBlacklist.Contains(number))
                {
                    return;
                }

                // Any action type other than web service or softphone returns without acting.
                switch (GetCallActionType())
                {
                    default:
                        return;

                    case ECallActionType.WebService:
                        await CWebServicesManager.Instance.Toolkit.TWS_DivertCallAsync(TokenGuid, genericConnection.m_connectionId, genericConnection.m_deviceNumber, number);
                        break;

                    case ECallActionType.Softphone:
                        GetSoftphone().DivertCall(genericConnection.m_connectionId, genericConnection.m_deviceNumber, number);
                        break;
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
        public async override Task GoAsync(CGenericQueueConnection genericQueueConnection, string number)
        {
            try
            {
                if (CBlacklist.Contains(number))
                {
                    return;
                }

                // get super token
                var superToken = await ViewModelLocator.Instance.Main.SuperToken();

                // When the super token comes back null or empty, no divert is sent and no error is
                // logged.
                if (!string.IsNullOrEmpty(superToken))
                {
                    // Uses the queue connection's own id and device number as the source of the
                    // divert.
                    await CWebServicesManager.Instance.Toolkit.TWS_DivertCallAsync(superToken, genericQueueConnection.m_connectionId, genericQueueConnection.m_deviceNumber, number);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

    }
}
