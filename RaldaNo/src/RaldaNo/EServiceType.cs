/*
 * Values start at 1 with telComValue and run to serverValue at 9, so 0 has no name.
 */
namespace RaldaNo
{
    public enum EServiceType
    {
        telComValue = 1,
        pretelComValue,
        telContextOPValue,
        serviceCxValue,
        serviceAuditValue,
        serviceLibValue,
        voiceOrdersValue,
        actionTelComValue,
        serverValue
    }
}
