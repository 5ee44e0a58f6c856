namespace RaldaNo
{
    /// <summary>
    /// Service device kinds; default local because it is zero.
    /// </summary>
    public enum EServiceDeviceType
    {
        local,
        queue,
        voip,
        cti,
        other,
        opencall,
        msr,
        sipcti,
        sip,
        // Other spellings used by callers
        DEVICE_TYPE_PHONE = Phone,
        Others = other,
        PHONE = Phone,
        Queue = queue,
        QueueDevice = queue,
        SIP_MSR = msr,

        // Used by callers; values follow the existing ones
        SUPERVISOR = 9,
        AGENT = 11,
        NOSERVICE = 12,
        CTITerminal = 14,
        D_AGENT = 15,
        E_Service_SipLiteUA = 16,
        Generic = 17,
        Phone = 18,
        SkillGroup = 20,
        twsSVR_DEVICE_TYPE_SOUND = 21,
        Hmi = 22,
        Terminal = 23,
        VM = 24,
        XMPP = 25,
        twsSVR_DEVICE_TYPE_GSM = 26,
        MOBILE = 27,

        // Devices the connectors start (CGenericDevice.getMyProperties takes these kinds): the
        // softphones of users and plug-ins are terminals, a PBX set without media a CTI terminal.
        SOFTPHONE = Terminal,
        twsSVR_DEVICE_TYPE_SOFT = Terminal,
        SIP_PAGESERVER = Terminal,
        TYPE_SIP_PLUGIN = Terminal,
        TYPE_PBX = CTITerminal,
    }
}
