using System.Linq;
using DorsaLix;
using RaldaNo;
using TWS_Context;

namespace EvlaNex
{
    /// <summary>
    /// Base of the presence readers (Exchange, Lotus, Google Apps, Salesforce, Zimbra): holds the
    /// collaboration server the reader works for and gives the users authorized on it.
    /// </summary>
    public class CPresenceReaderBase
    {
        protected CCollaborationServer _collaborationServer;

        /// <summary>
        /// Key the collaboration passwords are uncrypted with: null takes CHelps' default key, as the
        /// contact readers do.
        /// </summary>
        protected string collaborationKey = null;

        /// <summary>
        /// Log file of the reader: its type and its collaboration server, as the contact readers
        /// name theirs after their directory.
        /// </summary>
        protected string filename
        {
            get
            {
                if (_collaborationServer != null)
                    return GetType().Name + "_" + _collaborationServer.ServerName;
                return string.Empty;
            }
        }

        public CCollaborationServer CollaborationServer
        {
            get { return _collaborationServer; }
            set { _collaborationServer = value; }
        }

        /// <summary>
        /// Users authorized on the collaboration server.
        /// </summary>
        protected CContact[] GetAuthorizedUsers()
        {
            string[] usersGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(_collaborationServer.Guid, EGuidType.COLLABORATION);
            if (usersGuids == null || usersGuids.Length == 0)
            {
                return new CContact[0];
            }
            return CContext.Database.Queryable<CContact>().Where(c => c.IsUser && usersGuids.Contains(c.Guid)).ToArray();
        }
    }
}
