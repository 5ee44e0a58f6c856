using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Result of IAdminController.RunQuickConfig (built by 027's CQuickConfigManager). No caller
    /// reads a member of it yet.
    /// </summary>
    [DataContract]
    public class CQuickConfigResult
    {
    }
}
