namespace RaldaNo
{
    /// <summary>
    /// Rule activation state; disabled is the zero default.
    /// </summary>
    public enum ERuleActivationState
    {
        disabled,
        tempDisabled,
        enabled,
        on,
        // Other spellings used by callers
        ENABLED_WITH_FORWARD_TO_VOICEMAIL = on,
        ENABLED_NO_FORWARD_TO_VOICEMAIL = enabled,
        Enabled = enabled,
        DISABLED = disabled,
        Disabled = disabled,
        RULE_ACTIVATION_OFF = disabled,
        NotActive = disabled,
        RULE_ACTIVATION_ON = on,
        Activated = on,
        DISABLED_NO_FORWARD_TO_VOICEMAIL = tempDisabled,
        Activate = enabled,
        Deactivate = disabled,
        Deactivated = disabled,
        Off = disabled,
        _RuleDisabled = disabled,
        ACTIVE = on,
        Active = on,
        EACTIVE = on,
        EDISABLED = disabled,
        OnBackend = on,

        // Used by callers; values follow the existing ones
        RULE_OUT_OF_SCHEDULE = 4,
        RULE_FORCED_MANUAL_ACTIVATION_ON = 5,
        AOH = 6,
        eRTriggeredOnButEndDateTimePassed = 7,
        NeedToActivate = 8,
        eRTriggeredOnOrOff = 9,
        EPPERSONAL = 10,
        Partial = 11,
        PendingBackend = 12,
        PendingTWS = 13,
        eRDisabledActive = 14,
        Undefined = 15,

        // Tested as bits by the rules controller: single bits above the other values
        ActifPresence = 0x100,
        ActifActionTarget = 0x200
    }
}
