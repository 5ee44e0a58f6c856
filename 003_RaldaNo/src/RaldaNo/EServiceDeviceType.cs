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
        sip
    }
}
