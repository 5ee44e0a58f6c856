/*
 * Ties a device number and password to one PBX, given by GUID, domain GUID, IP and port.
 */
using RaldaNo;

namespace DorsaLix.Artifacts
{
    public class CDevicePbxLink
    {
        public string Number { get; set; }
        public string Password { get; set; }

        public string PbxGuid { get; set; }
        public string PbxDomainGuid { get; set; }
        public string PbxIp { get; set; }
        public int PbxPort { get; set; }
    }
}
