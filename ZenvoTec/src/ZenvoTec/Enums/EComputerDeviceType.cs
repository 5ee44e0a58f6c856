namespace ZenvoTec.Enums
{
    /// <summary>
    /// Kind of audio or video device of the computer (COMPUTERDEVICE_CHANGED, ISoftphone device lists).
    /// Each member has a value of its own, since names are compared and stored as text.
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
