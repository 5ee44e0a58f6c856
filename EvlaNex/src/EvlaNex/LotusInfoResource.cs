/*
 * Holds the current user contact together with a lotus.domino.Database exposed as Mail.
 */
using DorsaLix;

namespace EvlaNex
{
    internal class LotusInfoResource
    {
        public CContact CurrentUser
        {
            get { return _currentUser; }
            set { _currentUser = value; }
        }
        private lotus.domino.Database _mail;
        private CContact _currentUser;

        public lotus.domino.Database Mail
        {
            get { return _mail; }
            set { _mail = value; }
        }
    }
}
