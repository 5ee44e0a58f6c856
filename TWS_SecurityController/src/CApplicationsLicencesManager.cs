using System.Management;

namespace TWS_SecurityController
{
    /// <summary>
    /// CApplicationsLicencesManager
    /// </summary>
    public class CApplicationsLicencesManager
    {
        /// <summary>
        ///  Constructor
        /// </summary>
        public CApplicationsLicencesManager()
        {
        }
    }
}
