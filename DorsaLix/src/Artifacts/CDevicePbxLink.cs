/*
 * Holds one device line's number and password together with the PBX identifiers and the IP address
 * and port used to reach that PBX, as plain settable values with no logic.
 */
using Telephony.Database;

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
