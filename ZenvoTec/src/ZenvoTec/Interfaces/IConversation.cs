using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using RaldaNo;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// One conversation is keyed by ConversationId and CcoId. Dispose is redeclared with new, so it
    /// hides IDisposable.Dispose only when called through this interface type; both must release
    /// the same resources.
    /// </summary>
    public interface IConversation : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Unique ID, coresponding to Connection's javascript(Akio).
        /// </summary>
        string ConversationId { get; set; }

        /// <summary>
        /// Id called Call Control Object, It's a Unified ID equivalent.
        /// Used to send information to Akio.
        /// </summary>
        string CcoId { get; set; }

        /// <summary>
        /// Type of conversation.
        /// </summary>
        ECCoType CcoType { get; set; }

        /// <summary>
        /// State of conversation.
        /// </summary>
        ECCoState CcoState { get; set; }

        /// <summary>
        /// Communication session identifier. It can refer either to an established channel or to a pending call attempt.
        /// Used for:
        ///     System API functions as an input and an output variable.
        ///     Connection API functions as an input variable.
        /// </summary>
        string ConnectionId { get; set; }

        /// <summary>
        /// Run action in current call
        /// </summary>
        RelayCommand<CActionCallParameter> Command_ActionCall { get; }

        /// <summary>
        /// Current active action.
        /// </summary>
        CCallActionExt CallAction { get; set; }

        /// <summary>
        /// Participants.
        /// </summary>
        ObservableCollection<CParticipant> Participants { get; }

        /// <summary>
        /// Contact associe au genericconnection (site javascript).
        /// </summary>
        CContactExt FirstParticipant { get; }

        /// <summary>
        /// Contact associé au destinataire appelé seulement pour les gestionnaires dans un monitoring d'un agent.
        /// </summary>
        CContactExt SecondParticipant { get; }

        /// <summary>
        /// Current color is used for style.
        /// </summary>
        string CurrentColor { get; set; }

        /// <summary>
        /// Muted.
        /// </summary>
        bool Muted { get; set; }

        /// <summary>
        /// Hands free.
        /// </summary>
        bool HandsFree { get; set; }

        /// <summary>
        /// Close the conversation.
        /// </summary>
        void OnClose();

        /// <summary>
        /// Added call to conversation.
        /// </summary>
        /// <param name="contact">The call to add.</param>
        void AddParticipant(CGenericConnection contact);

        /// <summary>
        /// Added call to conversation.
        /// </summary>
        /// <param name="contact">The call to add.</param>
        System.Threading.Tasks.Task AddParticipantAsync(CGenericConnection contact);

        /// <summary>
        /// Update conversation information.
        /// </summary>
        /// <param name="genericCCo"></param>
        /// <param name="genericConnection"></param>
        void Update(CGenericCCo genericCCo, CGenericConnection genericConnection);

        /// <summary>
        /// State of conversation
        /// </summary>
        /// <returns></returns>
        bool State();

        /// <summary>
        /// Release the conversation.
        /// </summary>
        new void Dispose();

        /// <summary>
        /// Clear the call.
        /// </summary>
        void ClearCall();

        /// <summary>
        /// Ringing state.
        /// </summary>
        bool IsIncoming { get; }

        /// <summary>
        /// Established state.
        /// </summary>
        bool IsEstablished { get; }

        /// <summary>
        /// Held state.
        /// </summary>
        bool IsHeld { get; }

        /// <summary>
        /// Busy state.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Double call mode.
        /// MonCallId et MonCallId2 non zéro.
        /// </summary>
        bool IsDoubleCall { get; }

        /// <summary>
        /// Call is held, to established an other one.
        /// </summary>
        bool IsDoubleCallHeld { get; }

        /// <summary>
        /// Etablish state a Held.
        /// </summary>
        bool IsHeldDoubleCall { get; }

        /// <summary>
        /// Is conference mode and established state.
        /// </summary>
        bool IsConferenceEstablished { get; }

        /// <summary>
        /// Conference mode held.
        /// </summary>
        bool IsConferenceHeld { get; }

        /// <summary>
        /// The call is terminated by one party. The system sets this flag when it received an EvRelease event for which there are other parties in the conversation (CoID) and the appropriate DevReason value is present.
        /// </summary>
        bool IsWrapUp { get; }

        /// <summary>
        /// True if user wants to have options in detail call.
        /// </summary>
        bool ShowOptions { get; set; }
    }
}
