namespace PlugIn
{
    /// <summary>
    /// Module and command names that the command messages carry (ModuleCommand.Module/Command).
    /// As in 022's older copy of these messages: Module "SIP" and, as Command, the name of the
    /// message class (DivertCall -> "DivertCall").
    /// </summary>
    public static class ECommandType
    {
        public static class CodeModule
        {
            public const string TWSAgent = "SIP";
        }

        public static class Command
        {
            public const string V_AGENT_M_AUTOANSWERCALLFROMQUEUE = "AutoAnswerCallFromQueue";
            public const string V_AGENT_M_CCOCOUNT = "GetCcoCount";
            public const string V_AGENT_M_CLEARLASTDIALEDNUMBER = "ClearLastDialedNumber";
            public const string V_AGENT_M_CLOSEVIDEOCALL = "CloseVideoCall";
            public const string V_AGENT_M_CONFERENCECONTROL = "DropConference";
            public const string V_AGENT_M_CONFERENCECONTROL_ACTIVE = "ConferenceRemoveCall";
            public const string V_AGENT_M_CONF_UNHOLD = "RetrieveCall2";
            public const string V_AGENT_M_CONSULTXFER = "ConsultXFer";
            public const string V_AGENT_M_CONSULTXFER_ACTIVE = "ConsultXFerCallActive";
            public const string V_AGENT_M_DIVERTCALL = "DivertCall";
            public const string V_AGENT_M_DIVERTCALL_ACTIVE = "DivertCallActive";
            public const string V_AGENT_M_GETAUDIOANDVIDEOINTERFACE = "GetAudioAndVideoInterface";
            public const string V_AGENT_M_GETCCO = "GetCCo";
            public const string V_AGENT_M_GETLASTDIALEDNUMBER = "GetLastDialedNumber";
            public const string V_AGENT_M_GETMUTEMIKE = "GetMuteMike";
            public const string V_AGENT_M_GETPLAYERPLAYSTATE = "GetPlayState";
            public const string V_AGENT_M_HOLD_CONFERENCE = "HoldConference";
            public const string V_AGENT_M_JOINCONFERENCECALL = "JoinConferenceCall";
            public const string V_AGENT_M_MAKECONFERENCE = "MakeConference";
            public const string V_AGENT_M_MERGECALL = "MergeCall";
            public const string V_AGENT_M_MUTECALL = "MuteCall";
            public const string V_AGENT_M_MUTEMIKE = "MuteMike";
            public const string V_AGENT_M_MUTE_CHANNEL_RECEIVER = "MuteChannelReceiver";
            public const string V_AGENT_M_OPENVIDEOCALL = "OpenVideoCall";
            public const string V_AGENT_M_RECONNECT_ACTIVE = "ReconnectCallActive";
            public const string V_AGENT_M_REDIAL = "Redial";
            public const string V_AGENT_M_REGISTERFOR_CONFERENCE = "RegisterConference";
            public const string V_AGENT_M_RETRIEVE_CONFERENCE = "RetrieveConference";
            public const string V_AGENT_M_SENDCALLEVENT = "SendCallEvent";
            public const string V_AGENT_M_SETLASTDIALEDNUMBER = "SetLastDialedNumber";
            public const string V_AGENT_M_SETVIDEOBW = "SetVideoBW";
            public const string V_AGENT_M_SHOWPREVIEW = "ShowPreview";
            public const string V_AGENT_M_SINGLESTEP_TRANS = "SingleStepTrans";
            public const string V_AGENT_M_SINGLESTEP_TRANS_ACTIVE = "SingleStepTransActive";
            public const string V_AGENT_M_UNHOLD = "RetrieveCall";
            public const string V_AGENT_M_UNMUTEMIKE = "UnmuteMike";
            public const string V_AGENT_M_UNREGISTERFOR_CONFERENCE = "UnregisterConference";
        }
    }

    /// <summary>
    /// The account the next commands are for; 022's older copy gives every command account "1".
    /// </summary>
    public static class Constants
    {
        public static string CURRENT_ACCOUNT_ID = "1";
    }
}
