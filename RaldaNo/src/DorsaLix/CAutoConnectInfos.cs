/*
 * Holds two values that are read and written with no checks: the IsUser flag, false by default,
 * and the AuthMethods string, null until set.
 */
using RaldaNo;

namespace DorsaLix
{
    public class CAutoConnectInfos
    {
        private string _authMethods;
        private bool _isUser;

        public bool IsUser
        {
            get
            {
                return _isUser;
            }
            set
            {
                _isUser = value;
            }
        }
        public string AuthMethods
        {
            get
            {
                return _authMethods;
            }
            set
            {
                _authMethods = value;
            }
        }
    }
}
