/*
 * Chat action tokens kept as string constants, each wrapped as "($...)".
 */
using System.Security.Cryptography;

namespace RaldaNo
{
    /// <summary>
    /// Facades autour des actions possible
    /// </summary>
    public struct SPrattleAction
    {
        public const string INVITATION = "($invitation)";
        /// <summary>
        /// Alone among these, it uses mixed case and has a second dollar before the closing
        /// parenthesis.
        /// </summary>
        public const string NEEDHELP = "($NeedHelp$)";
        public const string QUITGROUP = "($quitgroup)";
        public const string EXCLUSION = "($exclusion)";
        public const string CHANGEGROUPNAME = "($changegroupname)";
    }
}
