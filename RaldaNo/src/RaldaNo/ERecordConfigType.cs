/*
 * Record configuration kinds; None is 0, the default of an unset field.
 */
namespace RaldaNo
{
    public enum ERecordConfigType
    {
        None,
        NetworkAdapter,
        PBXIPAddress,
        DomainServerToRecord
    }
}
