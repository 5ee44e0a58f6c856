/*
 * Turns a selected call into a conference. It finds the conversation that owns the given
 * connection and then branches on the configured action type. On the web-service path, a
 * conversation with a single participant gets a two-leg conference with another connection that
 * shares its ccoId. Any other conversation goes through a make-call to a fixed number followed by
 * a single-step transfer. Every path catches and logs exceptions, so callers never see a failure.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// Conference
    /// </summary>
    internal class Conference : CActionCall
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value"></param>
        public Conference(string value) : base(value)
        {
        }

        /// <summary>
        /// GoAsync
        /// </summary>
        public override async Task GoAsync(CGenericConnection genericConnection)
        {
            try
            {
                // recherche la conversation correspondante au connectionId
                var conv = ViewModelLocator.Instance.Main.Communications.AllConversations.FirstOrDefault(u => u.ConnectionId == genericConnection.m_connectionId);
                // The first participant's connection stands for the active leg, and it is null
                // when no conversation matched.
                var activeConnection = conv?.Participants[0].GenericConnection;
                // When no conversation owns the connection id, nothing is sent.
                if (conv is not null)
                {
                    // Action types other than web service and softphone return without acting.
                    switch (GetCallActionType())
                    {
                        default:
                            return;

                        case ECallActionType.WebService:
                            // Looks up the first conversation whose first participant shares the
                            // active connection's ccoId and checks whether it has exactly one
                            // participant.
                            if (ViewModelLocator.Instance.Main.Communications.AllConversations.Where(u => u.Participants[0].GenericConnection.m_ccoId == activeConnection.m_ccoId).FirstOrDefault().Participants.Count == 1)
                            {
                                // The held leg is the first conversation in the same ccoId whose
                                // first participant has a different connection id from the active
                                // one.
                                var heldConnection = ViewModelLocator.Instance.Main.Communications.AllConversations.FirstOrDefault(u => u.Participants[0].GenericConnection.m_ccoId == activeConnection.m_ccoId && u.Participants[0].GenericConnection.m_connectionId != activeConnection.m_connectionId).Participants[0].GenericConnection;
                                await GoAsync(activeConnection, heldConnection);
                            }
                            else
                            {
                                // With more than one participant, the conference goes through the
                                // fixed number instead of a held connection.
                                await GoToConferenceAsync(activeConnection);
                            }
                            break;

                        case ECallActionType.Softphone:
                            // The softphone receives only the active connection id, with null as
                            // the second argument.
                            GetSoftphone().MakeConference(activeConnection.m_connectionId, null);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
        }

        /// <summary>
        /// GoAsync
        /// </summary>
        public async override Task GoAsync(CGenericConnection activeConnection, CGenericConnection heldConnection)
        {
            try
            {
                // Sends the active connection and the held connection to the conference service,
                // using the user's supervised number as the device and an empty string as the last
                // argument.
                await CWebServicesManager.Instance.Toolkit.TWS_ConferenceCallAsync(TokenGuid, activeConnection.m_connectionId, ViewModelLocator.Instance.Main.MyUser.ServerInfos.SupervisedNumber, heldConnection.m_connectionId, "");
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
        }

        /// <summary>
        /// Conférence à deux via le numéro fantôme
        /// </summary>
        /// <param name="activeConnection"></param>
        /// <returns></returns>
        public async Task GoToConferenceAsync(CGenericConnection activeConnection)
        {
            // The two calls run in order, so if the make-call throws, the transfer is never
            // attempted and the exception is only logged.
            try
            {
                // numero fantôme
                await CWebServicesManager.Instance.Toolkit.TWS_MakeCallAsync(TokenGuid, ViewModelLocator.Instance.Main.MyUser.ServerInfos.SupervisedNumber, "800100");
                // Single-step transfers the active connection to the same fixed number that the
                // previous call dialled from the supervised number.
                await CWebServicesManager.Instance.Toolkit.TWS_SingleStepTransAsync(TokenGuid, activeConnection.m_connectionId, ViewModelLocator.Instance.Main.MyUser.ServerInfos.SupervisedNumber, "800100");
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
        }
    }
}
