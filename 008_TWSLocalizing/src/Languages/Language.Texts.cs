namespace TWS_Localizing.Languages
{
    /// <summary>
    /// The texts of Language.resx that the code names (the generated resource class's properties).
    /// The .resx is absent: each property asks the ResourceManager and, as it holds no text, gives
    /// back the key itself. Add the texts a part needs here, in alphabetical order.
    /// </summary>
    public partial class Language
    {
        private static string get(string name)
        {
            return ResourceManager.GetString(name) ?? name;
        }

        public static string ActivateRuleNotFound => get("ActivateRuleNotFound");
        public static string ActiveRule => get("ActiveRule");
        public static string Add => get("Add");
        public static string AgentRegistred => get("AgentRegistred");
        public static string AgentUnregistred => get("AgentUnregistred");
        public static string All => get("All");
        public static string AllDays => get("AllDays");
        public static string AllNumbers => get("AllNumbers");
        public static string AllWeekEnds => get("AllWeekEnds");
        public static string Alternate => get("Alternate");
        public static string AlwaysOnTop => get("AlwaysOnTop");
        public static string And => get("And");
        public static string AreYouSure => get("AreYouSure");
        public static string Assistance => get("Assistance");
        public static string At => get("At");
        public static string Between => get("Between");
        public static string Calendar => get("Calendar");
        public static string Calendar_Busy => get("Calendar_Busy");
        public static string Calendar_Free => get("Calendar_Free");
        public static string Calendar_OutOfOffice => get("Calendar_OutOfOffice");
        public static string Calendar_Tentative => get("Calendar_Tentative");
        public static string Calendar_WorkingElsewhere => get("Calendar_WorkingElsewhere");
        public static string Call => get("Call");
        public static string Callback => get("Callback");
        public static string CallControlConference => get("CallControlConference");
        public static string CallFrom => get("CallFrom");
        public static string CallNumber => get("CallNumber");
        public static string CallQueue => get("CallQueue");
        public static string Close => get("Close");
        public static string ConferenceSendInvitation => get("ConferenceSendInvitation");
        public static string Connecting => get("Connecting");
        public static string Connection_established => get("Connection_established");
        public static string ConnectionFailed => get("ConnectionFailed");
        public static string DefaultForwardNumber => get("DefaultForwardNumber");
        public static string DeletedList => get("DeletedList");
        public static string Demand_in_progress => get("Demand_in_progress");
        public static string Divert => get("Divert");
        public static string DivertCallFromQueue => get("DivertCallFromQueue");
        public static string DoubleClick => get("DoubleClick");
        public static string Download => get("Download");
        public static string DropConference => get("DropConference");
        public static string Error => get("Error");
        public static string ExceptionValueEmpty => get("ExceptionValueEmpty");
        public static string Exclude => get("Exclude");
        public static string Excludes => get("Excludes");
        public static string Filtering => get("Filtering");
        public static string FollowingPrefixProhibited => get("FollowingPrefixProhibited");
        public static string ForwardBusyAll => get("ForwardBusyAll");
        public static string ForwardBusyExt => get("ForwardBusyExt");
        public static string ForwardBusyInt => get("ForwardBusyInt");
        public static string ForwardImmAll => get("ForwardImmAll");
        public static string ForwardImmExt => get("ForwardImmExt");
        public static string ForwardImmInt => get("ForwardImmInt");
        public static string ForwardNoAnswerAll => get("ForwardNoAnswerAll");
        public static string ForwardNoAnswerExt => get("ForwardNoAnswerExt");
        public static string ForwardNoAnswerInt => get("ForwardNoAnswerInt");
        public static string ForwardNoFilters => get("ForwardNoFilters");
        public static string Friday => get("Friday");
        public static string Held => get("Held");
        public static string Include => get("Include");
        public static string Includes => get("Includes");
        public static string InSidebar => get("InSidebar");
        public static string InterceptCall => get("InterceptCall");
        public static string InterceptNumber => get("InterceptNumber");
        public static string IssueDescription => get("IssueDescription");
        public static string Lists => get("Lists");
        public static string ListsPublics => get("ListsPublics");
        public static string MailContent_Device => get("MailContent_Device");
        public static string ManyResult => get("ManyResult");
        public static string Maximize => get("Maximize");
        public static string Me => get("Me");
        public static string Minimize => get("Minimize");
        public static string Monday => get("Monday");
        public static string MonitorCannotStart => get("MonitorCannotStart");
        public static string MyCurrentDevice => get("MyCurrentDevice");
        public static string MySelection => get("MySelection");
        public static string NewRuleCreation_Name => get("NewRuleCreation_Name");
        public static string NoResult => get("NoResult");
        public static string NoSoundCard => get("NoSoundCard");
        public static string None => get("None");
        public static string NotAlwaysOnTop => get("NotAlwaysOnTop");
        public static string NumOrRegExp => get("NumOrRegExp");
        public static string Number => get("Number");
        public static string OutNumber => get("OutNumber");
        public static string OutSidebar => get("OutSidebar");
        public static string Password => get("Password");
        public static string PBXRuleActivationFailed => get("PBXRuleActivationFailed");
        public static string Phone => get("Phone");
        public static string PickUp => get("PickUp");
        public static string PickUpWithVideo => get("PickUpWithVideo");
        public static string Presence_Absent => get("Presence_Absent");
        public static string Presence_Busy => get("Presence_Busy");
        public static string Presence_Offline => get("Presence_Offline");
        public static string Presence_Online => get("Presence_Online");
        public static string Presence_VoiceMail => get("Presence_VoiceMail");
        public static string Profile => get("Profile");
        public static string Recover => get("Recover");
        public static string RelationsCalls => get("RelationsCalls");
        public static string Release => get("Release");
        public static string Restore => get("Restore");
        public static string RuleActivationInProgress => get("RuleActivationInProgress");
        public static string RuleDeactivationInProgress => get("RuleDeactivationInProgress");
        public static string RuleNotFound => get("RuleNotFound");
        public static string RuleStateWaiting => get("RuleStateWaiting");
        public static string RulesDisabled => get("RulesDisabled");
        public static string RulesOn => get("RulesOn");
        public static string Saturday => get("Saturday");
        public static string Search => get("Search");
        public static string Send => get("Send");
        public static string serverException => get("serverException");
        public static string SimpleVoiceMail => get("SimpleVoiceMail");
        public static string SingleStepTransfer => get("SingleStepTransfer");
        public static string SoftphoneGenericErrorMessage => get("SoftphoneGenericErrorMessage");
        public static string SoftphoneNotificationTitle => get("SoftphoneNotificationTitle");
        public static string SoftphoneRegistered => get("SoftphoneRegistered");
        public static string SoftphoneRequestForbidden => get("SoftphoneRequestForbidden");
        public static string SoftphoneRequestTimeout => get("SoftphoneRequestTimeout");
        public static string SoftphoneRequestUnauthorized => get("SoftphoneRequestUnauthorized");
        public static string SoftphoneServiceUnavailable => get("SoftphoneServiceUnavailable");
        public static string SpeakingWith => get("SpeakingWith");
        public static string Sunday => get("Sunday");
        public static string Thursday => get("Thursday");
        public static string Transfer => get("Transfer");
        public static string TryAgainOrContactAdmin => get("TryAgainOrContactAdmin");
        public static string Tuesday => get("Tuesday");
        public static string TWSLogs => get("TWSLogs");
        public static string UnHold => get("UnHold");
        public static string UnholdConference => get("UnholdConference");
        public static string Unknown => get("Unknown");
        public static string Users => get("Users");
        public static string VoiceMail => get("VoiceMail");
        public static string Warning => get("Warning");
        public static string Wednesday => get("Wednesday");
        public static string You => get("You");
    }
}
