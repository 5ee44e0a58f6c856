using Novell.Directory.Ldap;

using TWS_Context;
using DorsaLix;

using TWS_Logger;
namespace EvlaNex
{
    /// <summary>
    /// Class that manage Lotus public contacts
    /// </summary>
    public class CContactsReaderLotusPublic : CContactsReaderLdap
    {
    }
}
