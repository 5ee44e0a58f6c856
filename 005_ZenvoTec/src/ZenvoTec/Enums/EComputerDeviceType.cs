namespace ZenvoTec.Enums
{
    /// <summary>
    /// Kind of audio or video device of the computer (COMPUTERDEVICE_CHANGED, ISoftphone device lists).
    /// Not in the repository: the members are the ones its callers name; each has a value of its
    /// own, since names are compared and stored as text.
    /// </summary>
    public enum EComputerDeviceType
    {
        None,
        Audio,
        Micro,
        MicroConf,
        Handsfree,
        HandsfreeMicro,
        ConferenceAudio,
        Webcam,
        WebcamConf,
        CAM,
    }
}
