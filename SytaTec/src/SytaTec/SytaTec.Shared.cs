using System.Linq;
using DorsaLix;
using TWS_Context;

namespace SytaTec
{
    /// <summary>
    /// Members the other parts of SytaTec use.
    /// </summary>
    public partial class SytaTec : IToolkitWebSvc
    {
        /// <summary>
        /// The value of defaultDevice while no default device is known (the forward methods test
        /// defaultDevice against null where they fill it in).
        /// </summary>
        private const string DEFAULT_VALUE = null;

        /// <summary>
        /// Parameter naming the group whose members may be searched by supervision
        /// (TWS_ResolveForSupervistion), named after the constant.
        /// </summary>
        private const string VALUE_GROUPNAME_SERVSUPSEARCH = "GROUPNAME_SERVSUPSEARCH";

        /// <summary>
        /// Application folder of that parameter: none, the common (default) one.
        /// </summary>
        private const string def = null;

        /// <summary>
        /// The SIP address of the user's default device, as the SIP registration writes it
        /// (sip:number@proxy); the bare number when the device has no SIP proxy, empty without a
        /// device.
        /// </summary>
        private string NormalizeUri(string userGuid)
        {
            CContact user = (contact != null && contact.Guid == userGuid) ? contact : CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userGuid);
            CDevice device = user != null ? user.DefaultDevice : null;
            if (device == null)
            {
                return string.Empty;
            }
            if (device.SipConfiguration == null || string.IsNullOrEmpty(device.SipConfiguration.Proxy))
            {
                return device.Number;
            }
            return "sip:" + device.Number + "@" + device.SipConfiguration.Proxy;
        }
    }
}
