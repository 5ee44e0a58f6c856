using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// A rule of a callback group (CCallbackGroup), as the admin service's client contract (001
    /// TWS_AdminService.IAdminService) names it among the known types of TWS_GetDefaultObject. No
    /// caller reads a member, so it carries none.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CCallbackGroupRule
    {
    }
}
