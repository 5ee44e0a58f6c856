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
        SOFTPHONE = voip,
        twsSVR_DEVICE_TYPE_SOFT = voip,
        DEVICE_TYPE_PHONE = Phone,
        Others = other,
        PHONE = Phone,
        Queue = queue,
        QueueDevice = queue,
        SIP_MSR = msr,

        // Used by callers; values follow the existing ones
        SUPERVISOR = 9,
        TYPE_SIP_PLUGIN = 10,
        AGENT = 11,
        NOSERVICE = 12,
        TYPE_PBX = 13,
        CTITerminal = 14,
        D_AGENT = 15,
        E_Service_SipLiteUA = 16,
        Generic = 17,
        Phone = 18,
        SIP_PAGESERVER = 19,
        SkillGroup = 20,
        twsSVR_DEVICE_TYPE_SOUND = 21,
        Hmi = 22,
        Terminal = 23,
        VM = 24,
        XMPP = 25,
        twsSVR_DEVICE_TYPE_GSM = 26,
        MOBILE = 27,
    }
}
