/*
 * Swaps between the current call and a held call. It finds another conversation in the same ccoId
 * with a different connection id and asks the web service to alternate between them, whatever the
 * action type.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TWS_Logger;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// Swaphold
    /// </summary>
    internal class Swaphold : CActionCall
    {
        /// <summary>
        /// Swaphold
        /// </summary>
        public Swaphold(string value) : base(value)
        {
        }

        /// <summary>
        /// GoAsync
        /// </summary>
        public async override Task GoAsync(Telvirex.TWS.GenericClass.CGenericConnection genericConnection)
        {
            try
            {
                // recherche la conversation correspondante au connectionId
                var currentConversation = ViewModelLocator.Instance.Main.Communications.AllConversations.FirstOrDefault(u => u.ConnectionId == genericConnection.m_connectionId);

                // A connection that belongs to no conversation leads to no request.
                if (currentConversation is not null)
                {
                    // recherche une conversation dans la même ccoId et avec un autre connectionId que la conversation courante
                    var otherConversation = ViewModelLocator.Instance.Main.Communications.AllConversations.FirstOrDefault(u => u.CcoId == currentConversation.CcoId && u.ConnectionId != genericConnection.m_connectionId);

                    // Without a second conversation in the same ccoId, there is nothing to swap
                    // with.
                    if (otherConversation is not null)
                    {
                        // The given connection comes first and the other conversation second, in
                        // the same argument layout as the reconnect request in Recover.
                        await CWebServicesManager.Instance.Toolkit.TWS_AlternateCallAsync(TokenGuid, genericConnection.m_connectionId, genericConnection.m_deviceNumber, otherConversation.ConnectionId, otherConversation.Participants[0].GenericConnection.m_deviceNumber);
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
