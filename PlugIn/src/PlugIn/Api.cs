/*
 * Builds the messages sent to the agent module. Each class derives from ModuleCommand, and its
 * constructor sets Module to ECommandType.CodeModule.TWSAgent and Command to one operation code,
 * so creating an instance picks the operation and a caller only fills in the public fields. Fields
 * marked DataMember carry that operation's arguments, such as call ids, transfer targets, flags
 * and window geometry. Every ModuleCommand subclass except PlayEofEventResp uses the data contract
 * name ModuleCommand, so on the wire they share one type name and differ only by the Command value
 * and their extra members.
 */
using System;
using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Carries no arguments of its own, so the command code set below is the whole request.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ReconnectCallActive : ModuleCommand
    {
        /// <summary>
        /// Because both values are fixed here, a new instance is ready to send as soon as it is
        /// built; reassigning Command afterwards would send a different operation under this type.
        /// </summary>
        public ReconnectCallActive()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_RECONNECT_ACTIVE;
        }
    }
    /// <summary>
    /// Like every class here that reuses the contract name ModuleCommand, this type cannot be told
    /// apart from the others by name alone; the Command value is what identifies it.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    //Transfer
    public class DivertCall : ModuleCommand
    {
        /// <summary>
        /// The data contract serializer writes base-class members first and then this class's
        /// members by ascending Order, so Cid (4) always comes before szTo (5), after whatever the
        /// base contributes.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public string szTo;

        public DivertCall()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_DIVERTCALL;
        }
    }
    /// <summary>
    /// Same target field as DivertCall but without a call id, and it uses its own command code.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    //Transfer
    public class DivertCallActive : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string szTo;

        public DivertCallActive()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_DIVERTCALL_ACTIVE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Transfer
    public class SingleStepTrans : ModuleCommand
    {
        /// <summary>
        /// Members without an explicit Name are serialized under the field name, so the lower-case
        /// names cid and szto are the wire names; renaming either field changes the serialized
        /// element.
        /// </summary>
        [DataMember(Order = 4)]
        public string cid;
        [DataMember(Order = 5)]
        public string szto;

        public SingleStepTrans()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_SINGLESTEP_TRANS;
        }
    }
    /// <summary>
    /// Counterpart of SingleStepTrans that sends only the target, under a separate command code.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    //Transfer
    public class SingleStepTransActive : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string szto;

        public SingleStepTransActive()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_SINGLESTEP_TRANS_ACTIVE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Transfer
    public class ConsultXFer : ModuleCommand
    {
        /// <summary>
        /// The held call id is written at Order 4 and the established call id at Order 5, so
        /// swapping the Order values changes which id comes first on the wire.
        /// </summary>
        [DataMember(Order = 4)]
        public string CallIdHeld;
        [DataMember(Order = 5)]
        public string CallIdEstablished;
        public ConsultXFer()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_CONSULTXFER;
        }
    }
    /// <summary>
    /// Carries a single call id, unlike ConsultXFer, which sends two.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    //Transfer
    public class ConsultXFerCallActive : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string cid;
        public ConsultXFerCallActive()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_CONSULTXFER_ACTIVE;
        }
    }
    /// <summary>
    /// Neither this request nor GetCCo below carries arguments; the two differ only in command
    /// code.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    //Transfer
    public class GetCcoCount : ModuleCommand
    {
        public GetCcoCount()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_CCOCOUNT;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Transfer
    public class GetCCo : ModuleCommand
    {
        public GetCCo()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_GETCCO;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Calls
    public class GetPlayState : ModuleCommand
    {
        /// <summary>
        /// Identifies which call the play state is requested for.
        /// </summary>
        [DataMember(Order = 4)]
        public string cid;
        public GetPlayState()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_GETPLAYERPLAYSTATE;
        }
        
    }
    [DataContract(Name = "ModuleCommand")]
    //MakeCall
    public class SetLastDialedNumber : ModuleCommand
    {
        /// <summary>
        /// The number to store; GetLastDialedNumber and ClearLastDialedNumber below carry no fields
        /// and rely on their command codes alone.
        /// </summary>
        [DataMember(Order = 4)]
        public string LastDialedNumber;
        public SetLastDialedNumber()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_SETLASTDIALEDNUMBER;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //MakeCall
    public class GetLastDialedNumber : ModuleCommand
    {
        public GetLastDialedNumber()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_GETLASTDIALEDNUMBER;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //MakeCall
    public class ClearLastDialedNumber : ModuleCommand
    {
       
        public ClearLastDialedNumber()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_CLEARLASTDIALEDNUMBER;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //MakeCall
    public class Redial : ModuleCommand
    {
        /// <summary>
        /// The initializer gives the same value as the bool default, so a Redial built with new
        /// sends false unless a caller sets it.
        /// </summary>
        [DataMember(Order = 4)]
        public bool EnabledVideo = false;
        public Redial()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_REDIAL;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    public class SendCallEvent : ModuleCommand
    {
        /// <summary>
        /// The call id is the only argument of this command.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;

        public SendCallEvent()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_SENDCALLEVENT;
        }
    }


    [DataContract(Name = "ModuleCommand")]
    //Conference
    public class MakeConference : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string ConfCallId;

        public MakeConference()
        {
            // Assigning without this has the same effect as in the other constructors.
            Module = ECommandType.CodeModule.TWSAgent;
            Command = ECommandType.Command.V_AGENT_M_MAKECONFERENCE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //JoinConfrence
    public class JoinConferenceCall : ModuleCommand
    {
        /// <summary>
        /// The conference id is written before the call id because of the Order values.
        /// </summary>
        [DataMember(Order = 4)]
        public string ConfId;
        [DataMember(Order = 5)]
        public string CallId;

        public JoinConferenceCall()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_JOINCONFERENCECALL;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //JoinConfrence
    public class ConferenceRemoveCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string CallId;
        /// <summary>
        /// Held as a string, not as the enum, so any text can be assigned; the constructor fills it
        /// with the enum member name.
        /// </summary>
        [DataMember(Order = 5)]
        public string Action;

        public ConferenceRemoveCall()
        {
            // ToString on the enum yields the member name, so Action defaults to the text clear
            // until a caller overwrites it.
            this.Action = ERemoveCallConference.clear.ToString();

            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_CONFERENCECONTROL_ACTIVE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Drop
    public class DropConference : ModuleCommand
    {
        /// <summary>
        /// Typed as the enum itself, unlike ConferenceRemoveCall, and not set in the constructor,
        /// so it holds the enum's zero value unless a caller assigns it.
        /// </summary>
        [DataMember(Order = 4)]
        public ERemoveCallConference Action;
        [DataMember(Order = 5)]
        public string ConfCallId;

        public DropConference()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_CONFERENCECONTROL;
        }
    }
    /// <summary>
    /// No arguments; UnregisterConference below mirrors it with its own command code.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    //RegConf
    public class RegisterConference : ModuleCommand
    {
        public RegisterConference()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_REGISTERFOR_CONFERENCE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //RegConf
    public class UnregisterConference : ModuleCommand
    {
        public UnregisterConference()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_UNREGISTERFOR_CONFERENCE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //UnHoldConfrence
    public class RetrieveCall : ModuleCommand
    {
        /// <summary>
        /// RetrieveCall and RetrieveCall2 have the same shape and differ only in the command code
        /// each one sets.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        public RetrieveCall()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_UNHOLD;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //UnHoldConfrence
    public class RetrieveCall2 : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;
        public RetrieveCall2()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_CONF_UNHOLD;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //HoldConfrence
    public class HoldConference : ModuleCommand
    {
        /// <summary>
        /// No arguments; RetrieveConference below is the matching request under its own code.
        /// </summary>
        public HoldConference()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_HOLD_CONFERENCE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //HoldConfrence
    public class RetrieveConference : ModuleCommand
    {
       
        public RetrieveConference()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_RETRIEVE_CONFERENCE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Mute
    public class MuteChannelReceiver : ModuleCommand
    {
        /// <summary>
        /// Cid selects the call and Mute gives the wanted state; MuteCall below has the same fields
        /// but a different command code.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public bool Mute;

        public MuteChannelReceiver()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_MUTE_CHANNEL_RECEIVER;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Mute
    public class MuteCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public bool Mute;

        public MuteCall()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_MUTECALL;
        }
    }
    /// <summary>
    /// Muting and unmuting are separate command codes rather than one flag, so MuteMike and
    /// UnmuteMike carry no fields; GetMuteMike also carries none.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
  
    //Control
    public class MuteMike : ModuleCommand
    {
        

        public MuteMike()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_MUTEMIKE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Control
    public class UnmuteMike : ModuleCommand
    {
        
        public UnmuteMike()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_UNMUTEMIKE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Control
    public class GetMuteMike : ModuleCommand
    {
        public GetMuteMike()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_GETMUTEMIKE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Control
    public class ShowPreview : ModuleCommand
    {
        /// <summary>
        /// The only argument; both true and false are sent under the same command code.
        /// </summary>
        [DataMember(Order = 4)]
        public bool Show;

        public ShowPreview()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_SHOWPREVIEW;
        }

    }
    [DataContract(Name = "ModuleCommand")]
    //Control
    public class SetVideoBW : ModuleCommand
    {
        /// <summary>
        /// Held as a string, so no numeric range is enforced here.
        /// </summary>
        [DataMember(Order = 4)]
        public string videoBW ;
        public SetVideoBW()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_SETVIDEOBW;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Control
    public class AutoAnswerCallFromQueue : ModuleCommand
    {
        /// <summary>
        /// Names the queue the command applies to.
        /// </summary>
        [DataMember(Order = 4)]
        public string Queue;
        public AutoAnswerCallFromQueue()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_AUTOANSWERCALLFROMQUEUE;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Control
    public class MergeCall : ModuleCommand
    {
        /// <summary>
        /// Two call ids, written in Order 4 then 5.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid1;
        [DataMember(Order = 5)]
        public string Cid2;
        public MergeCall()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_MERGECALL;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Control
    public class OpenVideoCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;
        /// <summary>
        /// WindowsName names the window; CloseVideoCall sends the same field to close it.
        /// </summary>
        [DataMember(Order = 5)]
        public string WindowsName;
        /// <summary>
        /// Position and size are plain ints with no range check here, and each is 0 unless a caller
        /// sets it.
        /// </summary>
        [DataMember(Order = 6)]
        public int Top;
        [DataMember(Order = 7)]
        public int Left;
        [DataMember(Order = 8)]
        public int Width;
        [DataMember(Order = 9)]
        public int Height;
        public OpenVideoCall()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_OPENVIDEOCALL;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Control
    public class CloseVideoCall : ModuleCommand
    {
        /// <summary>
        /// The window is identified only by this name, so it should match the one sent in
        /// OpenVideoCall.
        /// </summary>
        [DataMember(Order = 4)]
        public string WindowsName;
        public CloseVideoCall()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_CLOSEVIDEOCALL;
        }
    }
    [DataContract(Name = "ModuleCommand")]
    //Control
    public class GetAudioAndVideoInterface : ModuleCommand
    {
        /// <summary>
        /// A query with no arguments.
        /// </summary>
        public GetAudioAndVideoInterface()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
            this.Command = ECommandType.Command.V_AGENT_M_GETAUDIOANDVIDEOINTERFACE;
        }
    }
    /// <summary>
    /// Uses its own contract name, unlike the other subclasses, so it serializes under a distinct
    /// type name.
    /// </summary>
    [DataContract(Name = "PlayEofEventResp")]
    //Control
    public class PlayEofEventResp : ModuleCommand
    {
        /// <summary>
        /// The Order values run opposite to declaration order, so Message (4) is written first and
        /// cid (8) last, after any base members.
        /// </summary>
        [DataMember(Order = 8)]
        public string cid;
        [DataMember(Order = 7)]
        public string FileName;
        [DataMember(Order = 6)]
        public string DeviceNumber;
        [DataMember(Order = 5)]
        public string Result;
        [DataMember(Order = 4)]
        public string Message;

        /// <summary>
        /// Sets only Module; Command keeps whatever value the base class gives it.
        /// </summary>
        public PlayEofEventResp()
        {
            this.Module = ECommandType.CodeModule.TWSAgent;
        }
    } 
    /// <summary>
    /// Does not derive from ModuleCommand and has no DataContract attribute; it only wraps a
    /// message text.
    /// </summary>
    public class InternalExceptionMessage
    {
        [DataMember]
        public string Message;
    }
}
