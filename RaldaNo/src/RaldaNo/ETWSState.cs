namespace RaldaNo
{
    /// <summary>
    /// User state; OFFLINE is the zero default and NONE last.
    /// </summary>
    public enum ETWSState
    {
        OFFLINE,
        ONLINE,
        BUSY,
        ABSENT,
        MYCURRENTDEVICE,
        VOICEMAIL,
        NONE,
        // Other spellings used by callers (the client switch and the one-digit rule instants show these share the values)
        Busy = BUSY,
        Online = ONLINE,
        Available = ONLINE,
        Offline = OFFLINE,
        Absent = ABSENT,
        DoNotDisturb = ABSENT,
        Away = ABSENT,
        Ready = ONLINE,
        Autoaway = MYCURRENTDEVICE,

        // Used by callers; values follow the existing ones (rule instants keep the value + 1 in one digit)
        Custom1 = 7,
        Custom2 = 8,
        Connected = 9,
        Inactivity = 10,
        EVT_UTILNONVU = 11,
        InActiveAll = 12,
        WORK = 13,
    }
}
