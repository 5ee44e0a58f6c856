/*
 * Defines the messages that go to a SIP plug-in. Each class is a data contract derived from
 * ModuleCommand. Its constructor sets Module to "SIP" and Command to a fixed name, and its extra
 * fields carry the arguments. When serialized, the three base members come first, then each
 * subclass's members in the sequence set by their Order values, which start at 4. Every command
 * but one shares the contract name "ModuleCommand", so the Command string is what tells them apart
 * in the output. A few intermediate bases (SetAudioVol, SetAudioMute, SetAVInterface, AnswerCall)
 * give several commands the same payload.
 */
using System;
using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Holds one audio device entry: a numeric Id, a display Name and a Selected flag.
    /// VideoInterface below repeats the same three members for video devices.
    /// </summary>
    public class AudioInterface
    {
        [DataMember]
        public Int32 Id { get; set; }
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public Boolean Selected { get; set; }

    }

    public class VideoInterface
    {
        [DataMember]
        public Int32 Id { get; set; }
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public Boolean Selected { get; set; }
    }

    /// <summary>
    /// Model design to be able to serialize module\COMMAND parameters and send to plugin.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ModuleCommand
    {
        /// <summary>
        /// Serialized first because base-class members precede derived ones and Order 1 is the
        /// lowest. Every constructor in this file sets it to "SIP".
        /// </summary>
        [DataMember(Order = 1)]
        public string Module;

        /// <summary>
        /// The only value that distinguishes one command from another once serialized, since the
        /// contract name is shared. Every constructor in this file sets it to the name of its own
        /// class, except PlayEofEventResp's, which leaves it null.
        /// </summary>
        [DataMember(Order = 2)]
        public string Command;

        /// <summary>
        /// Defaults to "1" for any command built in code, because no constructor here assigns it. A
        /// caller aiming at another account must overwrite it before sending. If
        /// DataContractSerializer reads these types, it runs no constructors or field initializers,
        /// so deserialized values come only from the data.
        /// </summary>
        [DataMember(Order = 3)]
        public string AccountId = "1";
    }

    /// <summary>
    /// Shared base for commands that choose a device by number. It adds CardId at Order 4, right
    /// after the three base members, and leaves Module and Command to its four subclasses.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetAVInterface : ModuleCommand
    {
        [DataMember(Order = 4)]
        public int CardId;
    }

    /// <summary>
    /// Base for the three volume setters. For example, SetInCardVol with Vol = 70 serializes as
    /// Module "SIP", Command "SetInCardVol", AccountId "1", then Vol 70.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetAudioVol : ModuleCommand
    {
        [DataMember(Order = 4)]
        public int Vol;
    }

    /// <summary>
    /// Base for the three mute setters; Mute travels at Order 4. The matching Get...Mute commands
    /// carry nothing beyond the base members.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetAudioMute : ModuleCommand
    {
        [DataMember(Order = 4)]
        public bool Mute;
    }

    // Input Card
    [DataContract(Name = "ModuleCommand")]
    public class GetInCardVol : ModuleCommand
    {
        /// <summary>
        /// Has no argument of its own, so the request is fully described by Module, Command and the
        /// default AccountId.
        /// </summary>
        public GetInCardVol()
        {
            Module = "SIP";
            Command = "GetInCardVol";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetInCardVol : SetAudioVol
    {
        /// <summary>
        /// The inherited SetAudioVol and ModuleCommand initialization runs first, then this body
        /// fills Module and Command. Vol stays 0 unless the caller sets it.
        /// </summary>
        public SetInCardVol()
        {
            Module = "SIP";
            Command = "SetInCardVol";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetInCardMute : ModuleCommand
    {
        public GetInCardMute()
        {
            Module = "SIP";
            Command = "GetInCardMute";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetInCardMute : SetAudioMute
    {
        /// <summary>
        /// Mute starts false, so a freshly built SetInCardMute sends Mute false unless the caller
        /// sets it to true.
        /// </summary>
        public SetInCardMute()
        {
            Module = "SIP";
            Command = "SetInCardMute";
        }
    }

    // Output Card
    [DataContract(Name = "ModuleCommand")]
    public class GetOutCardVol : ModuleCommand
    {
        public GetOutCardVol()
        {
            Module = "SIP";
            Command = "GetOutCardVol";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetOutCardVol : SetAudioVol
    {
        /// <summary>
        /// Same payload as SetInCardVol. The Command string is the only field that tells the two
        /// apart.
        /// </summary>
        public SetOutCardVol()
        {
            Module = "SIP";
            Command = "SetOutCardVol";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetOutCardMute : ModuleCommand
    {
        public GetOutCardMute()
        {
            Module = "SIP";
            Command = "GetOutCardMute";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetOutCardMute : SetAudioMute
    {
        public SetOutCardMute()
        {
            Module = "SIP";
            Command = "SetOutCardMute";
        }
    }

    // RingOut Card
    [DataContract(Name = "ModuleCommand")]
    public class GetRingOutCardVol : ModuleCommand
    {
        /// <summary>
        /// A read request with no payload, parallel to GetInCardVol and GetOutCardVol.
        /// </summary>
        public GetRingOutCardVol()
        {
            Module = "SIP";
            Command = "GetRingOutCardVol";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetRingOutCardVol : SetAudioVol
    {
        public SetRingOutCardVol()
        {
            Module = "SIP";
            Command = "SetRingOutCardVol";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetRingOutCardMute : ModuleCommand
    {
        public GetRingOutCardMute()
        {
            Module = "SIP";
            Command = "GetRingOutCardMute";
        }
    }
    [DataContract(Name = "ModuleCommand")]
    public class SetRingOutCardMute : SetAudioMute
    {
        /// <summary>
        /// Inherits Mute at Order 4 from SetAudioMute, like the input and output mute setters.
        /// </summary>
        public SetRingOutCardMute()
        {
            Module = "SIP";
            Command = "SetRingOutCardMute";
        }
    }

    // Audio Video Interface
    [DataContract(Name = "ModuleCommand")]
    public class SetInputAudioCard : SetAVInterface
    {
        /// <summary>
        /// CardId comes from SetAVInterface and defaults to 0, so set it before sending.
        /// </summary>
        public SetInputAudioCard()
        {
            Module = "SIP";
            Command = "SetInputAudioCard";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetOutputAudioCard : SetAVInterface
    {
        public SetOutputAudioCard()
        {
            Module = "SIP";
            Command = "SetOutputAudioCard";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetOutputRingAudioCard : SetAVInterface
    {
        public SetOutputRingAudioCard()
        {
            Module = "SIP";
            Command = "SetOutputRingAudioCard";
        }
    }

    /// <summary>
    /// Camera
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetWebcam : SetAVInterface
    {
        /// <summary>
        /// Reuses the audio-card payload for the camera: the same CardId field at Order 4 selects
        /// the device.
        /// </summary>
        public SetWebcam()
        {
            Module = "SIP";
            Command = "SetWebcam";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetInputAudioCard : ModuleCommand
    {
        /// <summary>
        /// Carries no CardId. Only the Set... counterparts inherit SetAVInterface.
        /// </summary>
        public GetInputAudioCard()
        {
            Module = "SIP";
            Command = "GetInputAudioCard";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetOutputAudioCard : ModuleCommand
    {
        public GetOutputAudioCard()
        {
            Module = "SIP";
            Command = "GetOutputAudioCard";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetOutputRingAudioCard : ModuleCommand
    {
        public GetOutputRingAudioCard()
        {
            Module = "SIP";
            Command = "GetOutputRingAudioCard";
        }
    }

    /// <summary>
    /// Camera
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class GetWebcam : ModuleCommand
    {
        /// <summary>
        /// Payload-free read request, parallel to GetInputAudioCard.
        /// </summary>
        public GetWebcam()
        {
            Module = "SIP";
            Command = "GetWebcam";
        }
    }

    // END Audio Video Interface

    /// <summary>
    /// SIP Initialization
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class Init : ModuleCommand
    {
        /// <summary>
        /// Defaults to 5060, the usual SIP port, when built in code. It is serialized at Order 4,
        /// after the base members.
        /// </summary>
        [DataMember(Order = 4)]
        public int port = 5060;
        /// <summary>
        /// Null unless the caller sets it. The serializer writes the lower-case name "proxy", which
        /// is a different member name from InitAccount's Proxy.
        /// </summary>
        [DataMember(Order = 5)]
        public string proxy;

        public Init()
        {
            Module = "SIP";
            Command = "Init";
        }
    }

    /// <summary>
    /// Account initialization.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class InitAccount : ModuleCommand
    {
        /// <summary>
        /// The account settings are serialized at Orders 4 through 13, after Module, Command and
        /// AccountId. Renumbering them changes the order in which they are written.
        /// </summary>
        [DataMember(Order = 4)]
        public string UserName;

        [DataMember(Order = 5)]
        public string Password;

        [DataMember(Order = 6)]
        public string Proxy;

        [DataMember(Order = 7)]
        public int CcoCount;

        [DataMember(Order = 8)]
        public bool TLS;

        [DataMember(Order = 9)]
        public bool VideoOn;

        [DataMember(Order = 10)]
        public bool G729;

        [DataMember(Order = 11)]
        public string TurnServer;

        [DataMember(Order = 12)]
        public string userGuid;

        [DataMember(Order = 13)]
        public string objectGuid;

        /// <summary>
        /// Every field beyond the base members starts at its type default (null for strings, 0,
        /// false), so each setting must be assigned explicitly.
        /// </summary>
        public InitAccount()
        {
            Module = "SIP";
            Command = "InitAccount";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class Uninit : ModuleCommand
    {
        /// <summary>
        /// Carries no arguments, like the other lifecycle commands InitRouter, UnInitRouter,
        /// UnInitAccount and RestartNetwork.
        /// </summary>
        public Uninit()
        {
            Module = "SIP";
            Command = "Uninit";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class UnInitRouter : ModuleCommand
    {
        public UnInitRouter()
        {
            Module = "SIP";
            Command = "UnInitRouter";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class InitRouter : ModuleCommand
    {
        public InitRouter()
        {
            Module = "SIP";
            Command = "InitRouter";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class UnInitAccount : ModuleCommand
    {
        public UnInitAccount()
        {
            Module = "SIP";
            Command = "UnInitAccount";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class RestartNetwork : ModuleCommand
    {
        public RestartNetwork()
        {
            Module = "SIP";
            Command = "RestartNetwork";
        }
    }

    /// <summary>
    /// Register the station.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class Register : ModuleCommand
    {
        /// <summary>
        /// Carries no arguments; the account is identified only by the inherited AccountId.
        /// </summary>
        public Register()
        {
            Module = "SIP";
            Command = "Register";
        }
    }

    /// <summary>
    /// Unregister the station, there will be no incoming calls.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class UnRegister : ModuleCommand
    {

        /// <summary>
        /// Counterpart of Register, also payload-free apart from the base members.
        /// </summary>
        public UnRegister()
        {
            Module = "SIP";
            Command = "UnRegister";
        }
    }
    /// <summary>
    /// Start of calling with number.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class MakeCall : ModuleCommand
    {
        /// <summary>
        /// The number is a string, so leading zeros and symbols go out exactly as entered.
        /// </summary>
        [DataMember(Order = 4)]
        public string Number;
        [DataMember(Order = 5)]
        public Boolean EnabledVideo;

        [DataMember(Order = 6)]
        public string resa_id;   // Reservation ID - Guid based on appointment scheduling time and candidate time

        public MakeCall()
        {
            Module = "SIP";
            Command = "MakeCall";
        }

    }

    /// <summary>
    /// Set the ring-out tone.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class RingOutSetTone : ModuleCommand
    {
        /// <summary>
        /// Index and FileName travel together at Orders 4 and 5. Index is 0 unless set.
        /// </summary>
        [DataMember(Order = 4)]
        public Int32 Index;
        [DataMember(Order = 5)]
        public string FileName;

        public RingOutSetTone()
        {
            Module = "SIP";
            Command = "RingOutSetTone";
        }
    }

    /// <summary>
    /// Handling of automatic calling Internal or External.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class MakeCall2 : ModuleCommand
    {
        /// <summary>
        /// Same shape as MakeCall, but EnableMerge is inserted at Order 5. That moves EnabledVideo
        /// to 6 and resa_id to 7, so the two commands differ in field positions, not just in name.
        /// </summary>
        [DataMember(Order = 4)]
        public string Number;
        [DataMember(Order = 5)]
        public Boolean EnableMerge;
        [DataMember(Order = 6)]
        public Boolean EnabledVideo;

        [DataMember(Order = 7)]
        public string resa_id;   // Reservation ID - Guid based on appointment scheduling time and candidate time

        public MakeCall2()
        {
            Module = "SIP";
            Command = "MakeCall2";
        }
    }

    /// <summary>
    /// Call start while in a talk with another party or with talk while receiving incoming call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class MakeCallDirect : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Number;
        /// <summary>
        /// Sits between Number and EnabledVideo, so the target is given as a number plus a separate
        /// domain rather than one string.
        /// </summary>
        [DataMember(Order = 5)]
        public string Domain;
        [DataMember(Order = 6)]
        public Boolean EnabledVideo;

        [DataMember(Order = 7)]
        public string resa_id;   // Reservation ID - Guid based on appointment scheduling time and candidate time

        public MakeCallDirect()
        {
            Module = "SIP";
            Command = "MakeCallDirect";
        }
    }

    /// <summary>
    /// To answer the incomming call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class AnswerCall : ModuleCommand
    {
        /// <summary>
        /// Identifies which call to answer; it is null unless the caller assigns it.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public Boolean EnabledVideo;
        [DataMember(Order = 6)]
        public Boolean Cti;

        /// <summary>
        /// AnswercallClientConf inherits this constructor, and it runs before that class's own
        /// body.
        /// </summary>
        public AnswerCall()
        {
            Module = "SIP";
            Command = "AnswerCall";
            Cti = false;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class AnswerCallQueued : ModuleCommand
    {
        /// <summary>
        /// Unlike AnswerCall, there is no call id here, so the message names no particular call.
        /// EnabledVideo and Cti take Orders 4 and 5 instead of 5 and 6.
        /// </summary>
        [DataMember(Order = 4)]
        public Boolean EnabledVideo;
        [DataMember(Order = 5)]
        public Boolean Cti;

        public AnswerCallQueued()
        {
            Module = "SIP";
            Command = "AnswerCallQueued";
            Cti = false;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class AnswercallClientConf : AnswerCall
    {
        /// <summary>
        /// Runs after the AnswerCall constructor, so Command is first "AnswerCall" and is then
        /// overwritten with "AnswercallClientConf". Cid, EnabledVideo and Cti are inherited at
        /// Orders 4 to 6.
        /// </summary>
        public AnswercallClientConf()
        {
            Module = "SIP";
            Command = "AnswercallClientConf";
            Cti = false;
        }
    }

    /// <summary>
    ///  Accept the conference calling originating from that type.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ConferenceAnswerCall : ModuleCommand
    {
        /// <summary>
        /// Names both the conference and the call, at Orders 4 and 5, with the video flag after
        /// them.
        /// </summary>
        [DataMember(Order = 4)]
        public string ConfId;
        [DataMember(Order = 5)]
        public string CallId;
        [DataMember(Order = 6)]
        public Boolean EnabledVideo;

        public ConferenceAnswerCall()
        {
            Module = "SIP";
            Command = "ConferenceAnswerCall";
        }
    }

    /// <summary>
    ///  Add video to active call (from audio only call). Request an action call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class AddVideoOnCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;
        /// <summary>
        /// A separate flag at Order 5 next to the call id; it is false unless set.
        /// </summary>
        [DataMember(Order = 5)]
        public Boolean isRequest;

        public AddVideoOnCall()
        {
            Module = "SIP";
            Command = "AddVideoOnCall";
        }
    }

    /// <summary>
    ///  Stop video at active call (at call and video call). Request an action call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StopVideoOnCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;

        public StopVideoOnCall()
        {
            Module = "SIP";
            Command = "StopVideoOnCall";
        }
    }

    /// <summary>
    ///  Clear Call Command
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ClearCall : ModuleCommand
    {
        /// <summary>
        /// Cti defaults to false in the constructor, as in AnswerCall.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public Boolean Cti;

        public ClearCall()
        {
            Module = "SIP";
            Command = "ClearCall";
            Cti = false;
        }
    }

    /// <summary>
    /// Clear active call. Request an action call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ClearConnectionActive : ModuleCommand
    {
        /// <summary>
        /// Carries no call id, unlike ClearCall, so the message names no call.
        /// </summary>
        public ClearConnectionActive()
        {
            Module = "SIP";
            Command = "ClearConnectionActive";
        }
    }

    /// <summary>
    /// Put the call on Hold.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class HoldCall : ModuleCommand
    {
        /// <summary>
        /// The single argument is the call id at Order 4.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;

        public HoldCall()
        {
            Module = "SIP";
            Command = "HoldCall"; // CMD
        }
    }

    /// <summary>
    /// Put the current call on Hold.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class HoldCallActive : ModuleCommand
    {
        /// <summary>
        /// No call id, in contrast to HoldCall above.
        /// </summary>
        public HoldCallActive()
        {
            Module = "SIP";
            Command = "HoldCallActive";
        }
    }

    /// <summary>
    /// Switch to another held call. Request an action call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class AlternateCall : ModuleCommand
    {
        /// <summary>
        /// The held call id goes at Order 4 and the established call id at Order 5. Swapping the
        /// values swaps which call each field names.
        /// </summary>
        [DataMember(Order = 4)]
        public string CallIdHeld;
        [DataMember(Order = 5)]
        public string CallIdEstablished;

        public AlternateCall()
        {
            Module = "SIP";
            Command = "AlternateCall";
        }
    }

    /// <summary>
    /// Switch to another current held call. Request an action call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class AlternateCallActive : ModuleCommand
    {
        public AlternateCallActive()
        {
            Module = "SIP";
            Command = "AlternateCallActive";
        }
    }

    /// <summary>
    /// Retrieve the held call back.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ReconnectCall : ModuleCommand
    {
        /// <summary>
        /// Same two-id payload as AlternateCall and ConsultXFer; only Command distinguishes them.
        /// </summary>
        [DataMember(Order = 4)]
        public string CallIdHeld;
        [DataMember(Order = 5)]
        public string CallIdEstablished;

        public ReconnectCall()
        {
            Module = "SIP";
            Command = "ReconnectCall";
        }
    }

    /// <summary>
    /// Retrieve the current held call back.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ReconnectCallActive : ModuleCommand
    {
        public ReconnectCallActive()
        {
            Module = "SIP";
            Command = "ReconnectCallActive";
        }
    }

    /// <summary>
    /// Divert call - redirect call from received call to another.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class DivertCall : ModuleCommand
    {
        /// <summary>
        /// Holds the call id at Order 4 and the destination in szTo at Order 5.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public string szTo;

        public DivertCall()
        {
            Module = "SIP";
            Command = "DivertCall";  // CMD
        }
    }

    /// <summary>
    /// Division of currently open call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class DivertCallActive : ModuleCommand
    {
        /// <summary>
        /// Destination only, with no call id, unlike DivertCall.
        /// </summary>
        [DataMember(Order = 4)]
        public string szTo;

        public DivertCallActive()
        {
            Module = "SIP";
            Command = "DivertCallActive";  // CMD
        }
    }

    /// <summary>
    /// Single-step transfer call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SingleStepTrans : ModuleCommand
    {
        /// <summary>
        /// With no Name on DataMember, the exact names "cid" and "szto" are serialized. They differ
        /// in case from DivertCall's Cid and szTo.
        /// </summary>
        [DataMember(Order = 4)]
        public string cid;
        [DataMember(Order = 5)]
        public string szto;

        public SingleStepTrans()
        {
            Module = "SIP";
            Command = "SingleStepTrans";
        }
    }

    /// <summary>
    /// Single-step transfer current call.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SingleStepTransActive : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string szto;

        public SingleStepTransActive()
        {
            Module = "SIP";
            Command = "SingleStepTransActive";
        }
    }

    /// <summary>
    /// Consult transfer call (consult on first held then make a talk to transfer to second held call).
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ConsultXFer : ModuleCommand
    {
        /// <summary>
        /// Held call at Order 4, established call at Order 5, the same layout as AlternateCall.
        /// </summary>
        [DataMember(Order = 4)]
        public string CallIdHeld;
        [DataMember(Order = 5)]
        public string CallIdEstablished;

        public ConsultXFer()
        {
            Module = "SIP";
            Command = "ConsultXFer";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class ConsultXFerCallActive : ModuleCommand
    {
        /// <summary>
        /// Carries one call id in lower-case cid at Order 4, where ConsultXFer carries two ids.
        /// </summary>
        [DataMember(Order = 4)]
        public string cid;

        public ConsultXFerCallActive()
        {
            Module = "SIP";
            Command = "ConsultXFerCallActive";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetCcoCount : ModuleCommand
    {
        public GetCcoCount()
        {
            Module = "SIP";
            Command = "GetCcoCount";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetCCo : ModuleCommand
    {
        public GetCCo()
        {
            Module = "SIP";
            Command = "GetCCo";
        }
    }

    /// <summary>
    /// If the player is played file.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class GetPlayState : ModuleCommand
    {
        /// <summary>
        /// The call id, in lower case, is the only argument.
        /// </summary>
        [DataMember(Order = 4)]
        public string cid;

        public GetPlayState()
        {
            Module = "SIP";
            Command = "GetPlayState";
        }
    }

    /// Last number dialed

    [DataContract(Name = "ModuleCommand")]
    public class SetLastDialedNumber : ModuleCommand
    {
        /// <summary>
        /// Part of a group with GetLastDialedNumber, ClearLastDialedNumber and Redial below, and
        /// the only one of them that carries a number.
        /// </summary>
        [DataMember(Order = 4)]
        public string LastDialedNumber;

        public SetLastDialedNumber()
        {
            Module = "SIP";
            Command = "SetLastDialedNumber";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetLastDialedNumber : ModuleCommand
    {
        public GetLastDialedNumber()
        {
            Module = "SIP";
            Command = "GetLastDialedNumber";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class ClearLastDialedNumber : ModuleCommand
    {
        public ClearLastDialedNumber()
        {
            Module = "SIP";
            Command = "ClearLastDialedNumber";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class Redial : ModuleCommand
    {
        /// <summary>
        /// Carries just the video flag and no number; no number to dial is in the message.
        /// </summary>
        [DataMember(Order = 4)]
        public Boolean EnabledVideo;

        public Redial()
        {
            Module = "SIP";
            Command = "Redial";
        }
    }

    /// Last number dialed 

    [DataContract(Name = "ModuleCommand")]
    public class SendCallEvent : ModuleCommand
    {
        /// <summary>
        /// Names a call by Cid at Order 4 and nothing else.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;

        public SendCallEvent()
        {
            Module = "SIP";
            Command = "SendCallEvent";
        }
    }

    /// Create Conference

    [DataContract(Name = "ModuleCommand")]
    public class MakeConference : ModuleCommand
    {
        /// <summary>
        /// A single id at Order 4 under the name ConfCallId.
        /// </summary>
        [DataMember(Order = 4)]
        public string ConfCallId;

        public MakeConference()
        {
            Module = "SIP";
            Command = "MakeConference";
        }
    }

    /// Join conference

    [DataContract(Name = "ModuleCommand")]
    public class JoinConferenceCall : ModuleCommand
    {
        /// <summary>
        /// ConfId at Order 4 and CallId at Order 5, the same pair ConferenceAnswerCall uses before
        /// its video flag.
        /// </summary>
        [DataMember(Order = 4)]
        public string ConfId;
        [DataMember(Order = 5)]
        public string CallId;

        public JoinConferenceCall()
        {
            Module = "SIP";
            Command = "JoinConferenceCall";
        }
    }

    /// <summary>
    /// Remove call from conference Command
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ConferenceRemoveCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string CallId;
        /// <summary>
        /// Holds the enum member's name as text, for example "clear" from
        /// ERemoveCallConference.clear, rather than the enum value. DropConference carries the enum
        /// type itself, so the two encode the choice differently.
        /// </summary>
        [DataMember(Order = 5)]
        public string Action = ERemoveCallConference.clear.ToString();

        public ConferenceRemoveCall()
        {
            Module = "SIP";
            Command = "ConferenceRemoveCall"; // External
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class DropConference : ModuleCommand
    {
        /// <summary>
        /// Typed as the enum, so its encoding follows the serializer's enum rules rather than being
        /// a plain string.
        /// </summary>
        [DataMember(Order = 4)]
        public ERemoveCallConference Action;
        [DataMember(Order = 5)]
        public string ConfCallId;

        public DropConference()
        {
            Module = "SIP";
            Command = "DropConference";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class RegisterConference : ModuleCommand
    {

        /// <summary>
        /// Payload-free; UnregisterConference below is its counterpart.
        /// </summary>
        public RegisterConference()
        {
            Module = "SIP";
            Command = "RegisterConference";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class UnregisterConference : ModuleCommand
    {

        public UnregisterConference()
        {
            Module = "SIP";
            Command = "UnregisterConference";
        }
    }

    /// <summary>
    /// Retrieve - until the call has been retrieved from all holds.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class RetrieveCall : ModuleCommand
    {
        /// <summary>
        /// Takes a call id at Order 4; RetrieveCall2 has the identical payload and differs only in
        /// Command.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;

        public RetrieveCall()
        {
            Module = "SIP";
            Command = "RetrieveCall"; // Inner
        }
    }

    /// <summary>
    ///  Retrieve - one at a time.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class RetrieveCall2 : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;

        public RetrieveCall2()
        {
            Module = "SIP";
            Command = "RetrieveCall2";
        }
    }

    /// <summary>
    /// Hold conference.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class HoldConference : ModuleCommand
    {
        /// <summary>
        /// No id, so the message names no conference; RetrieveConference is built the same way.
        /// </summary>
        public HoldConference()
        {
            Module = "SIP";
            Command = "HoldConference";
        }
    }

    /// <summary>
    /// Retrieve Conference.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class RetrieveConference : ModuleCommand
    {
        public RetrieveConference()
        {
            Module = "SIP";
            Command = "RetrieveConference";
        }
    }

    /// <summary>
    /// It does not work correctly in conversations encoded with G729 on DCMS X1000.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class MuteChannelReceiver : ModuleCommand
    {
        /// <summary>
        /// Call id at Order 4 and mute flag at Order 5; Mute is false unless set.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public bool Mute;

        public MuteChannelReceiver()
        {
            Module = "SIP";
            Command = "MuteChannelReceiver";
        }
    }

    /// <summary>
    /// Mute current call
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class MuteCall : ModuleCommand
    {
        /// <summary>
        /// Same Cid plus Mute payload as MuteChannelReceiver, told apart only by Command.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public bool Mute;

        public MuteCall()
        {
            Module = "SIP";
            Command = "MuteCall";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class MuteMike : ModuleCommand
    {
        /// <summary>
        /// Mute state is expressed by the choice of command, MuteMike or UnmuteMike, rather than by
        /// a flag. GetMuteMike carries no argument.
        /// </summary>
        public MuteMike()
        {
            Module = "SIP";
            Command = "MuteMike";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class UnmuteMike : ModuleCommand
    {
        public UnmuteMike()
        {
            Module = "SIP";
            Command = "UnmuteMike";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetMuteMike : ModuleCommand
    {
        public GetMuteMike()
        {
            Module = "SIP";
            Command = "GetMuteMike";
        }
    }

    /// <summary>
    /// Display local video preview.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ShowPreview : ModuleCommand
    {
        /// <summary>
        /// Show is false by default, so a fresh ShowPreview sends false.
        /// </summary>
        [DataMember(Order = 4)]
        public bool Show;

        public ShowPreview()
        {
            Module = "SIP";
            Command = "ShowPreview";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetVideoBW : ModuleCommand
    {
        /// <summary>
        /// Bandwidth is a string, so no numeric parsing or range is applied to it here.
        /// </summary>
        [DataMember(Order = 4)]
        public string videoBW;

        public SetVideoBW()
        {
            Module = "SIP";
            Command = "SetVideoBW";
        }
    }

    /// <summary>
    /// Call out - in driving queue.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class AutoAnswerCallFromQueue : ModuleCommand
    {
        /// <summary>
        /// The queue is named by a string at Order 4.
        /// </summary>
        [DataMember(Order = 4)]
        public string Queue;

        public AutoAnswerCallFromQueue()
        {
            Module = "SIP";
            Command = "AutoAnswerCallFromQueue";
        }
    }

    /// <summary>
    /// Комманда объединения вызовов
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class MergeCall : ModuleCommand
    {
        // CallId1
        [DataMember(Order = 4)]
        public string Cid1;

        // CallId2
        [DataMember(Order = 5)]
        public string Cid2;

        /// <summary>
        /// Cid1 and Cid2 go at Orders 4 and 5; both are null unless set.
        /// </summary>
        public MergeCall()
        {
            Module = "SIP";
            Command = "MergeCall";
        }
    }

    /// <summary>
    /// The four geometry fields follow Cid and WindowsName at Orders 6 to 9. For a 640 by 480 frame
    /// at the window's corner, set Top = 0, Left = 0, Width = 640, Height = 480.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class OpenVideoCall : ModuleCommand
    {
        // CallId1
        [DataMember(Order = 4)]
        public string Cid;

        // WindowName
        [DataMember(Order = 5)]
        public string WindowsName;
        // Position Y for video frame
        [DataMember(Order = 6)]
        public Int32 Top;

        // Position X for video frame
        [DataMember(Order = 7)]
        public Int32 Left;

        // Window width for video frame
        [DataMember(Order = 8)]
        public Int32 Width;

        // Window height for video frame
        [DataMember(Order = 9)]
        public Int32 Height;

        public OpenVideoCall()
        {
            Module = "SIP";
            Command = "OpenVideoCall";
        }
    }

    /// <summary>
    /// Close Video call 
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class CloseVideoCall : ModuleCommand
    {
        // WindowName
        [DataMember(Order = 4)]
        public string WindowsName;

        /// <summary>
        /// Carries only the window name, under the same WindowsName field that OpenVideoCall uses.
        /// </summary>
        public CloseVideoCall()
        {
            Module = "SIP";
            Command = "CloseVideoCall";
        }
    }

    /// <summary>
    /// Get audio and video interfaces
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class GetAudioAndVideoInterface : ModuleCommand
    {
        /// <summary>
        /// Payload-free request, separate from the individual Get...Card and GetWebcam reads.
        /// </summary>
        public GetAudioAndVideoInterface()
        {
            Module = "SIP";
            Command = "GetAudioAndVideoInterface";
        }
    }

    /// <summary>
    /// Save audio card settings
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetAudioInterface : ModuleCommand
    {
        /// <summary>
        /// These members have DataMember without an Order. Under DataContractSerializer rules they
        /// follow the base members in alphabetical order: Id, then Name.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }

        public SetAudioInterface()
        {
            Module = "SIP";
            Command = "SetAudioInterface";
        }
    }

    /// <summary>
    /// Save video card settings
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetVideoInterface : ModuleCommand
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }

        public SetVideoInterface()
        {
            Module = "SIP";
            Command = "SetVideoInterface";
        }
    }

    /// <summary>
    /// Save volume card settings
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetVolumeInterface : ModuleCommand
    {
        /// <summary>
        /// Serialized Id then Volume, alphabetically, for the same reason. Volume is an int with no
        /// range applied here.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Volume { get; set; }

        public SetVolumeInterface()
        {
            Module = "SIP";
            Command = "SetVolumeInterface";
        }
    }

    /// <summary>
    /// Send DTMF.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SendDTMF : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string cid;

        [DataMember(Order = 5)]
        public Boolean SendWithInfo;
        /// <summary>
        /// An auto-property, whereas cid and SendWithInfo are fields. DataMember handles both
        /// alike, so it is written at Order 6.
        /// </summary>
        [DataMember(Order = 6)]
        public string Dtmf { get; set; }

        public SendDTMF()
        {
            Module = "SIP";
            Command = "SendDTMF";
        }
    }

    #region Сообщения к SIPClient
    /// <summary>
    /// Uses its own contract name instead of "ModuleCommand". The Order values run opposite to
    /// declaration, so after the base members the sequence is Message, Result, DeviceNumber,
    /// FileName, cid.
    /// </summary>
    [DataContract(Name = "PlayEofEventResp")]
    public class PlayEofEventResp : ModuleCommand
    {
        [DataMember(Order = 8)]
        public string cid;
        [DataMember(Order = 7)]
        public String FileName;
        [DataMember(Order = 6)]
        public string DeviceNumber;
        [DataMember(Order = 5)]
        public String Result;
        [DataMember(Order = 4)]
        public String Message;

        /// <summary>
        /// Sets Module only, so Command stays null unless a caller assigns it.
        /// </summary>
        public PlayEofEventResp()
        {
            Module = "SIP";
        }
    }

    /// <summary>
    /// Wraps a single Message string.
    /// </summary>
    public class InternalExceptionMessage
    {
        [DataMember]
        public string Message;
    }

    // Play a file

    [DataContract(Name = "ModuleCommand")]
    public class PlayFileSendStart : ModuleCommand
    {
        /// <summary>
        /// The call the file is played on, at Order 4, followed by the file name.
        /// </summary>
        [DataMember(Order = 4)]
        public string cid;
        [DataMember(Order = 5)]
        public string FileName;
        /// <summary>
        /// Loop, CallBack and StopOnDtmf are independent flags at Orders 6 to 8, and each is false
        /// unless set.
        /// </summary>
        [DataMember(Order = 6)]
        public Boolean Loop;

        // If true - return play state start , complete and error in Module PlayXMessage 
        [DataMember(Order = 7)]
        public Boolean CallBack;
        [DataMember(Order = 8)]
        public Boolean StopOnDtmf;

        public PlayFileSendStart()
        {
            Module = "SIP";
            Command = "PlayFileSendStart"; // External
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class PlayFileSendStop : ModuleCommand
    {
        /// <summary>
        /// Only the call id, at Order 4, is carried; the file name is not repeated.
        /// </summary>
        [DataMember(Order = 4)]
        public string cid;

        public PlayFileSendStop()
        {
            Module = "SIP";
            Command = "PlayFileSendStop"; // Inner
        }
    }

    #endregion
}
