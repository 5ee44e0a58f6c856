/*
 * Holds string constants only, read through the type name; each literal starts with "($" and ends
 * with ")".
 */
namespace RaldaNo
{
    public struct SPrattleAction
    {
        public const string INVITATION = "($invitation)";
        public const string NEEDHELP = "($NeedHelp$)";
        public const string QUITGROUP = "($quitgroup)";
        public const string EXCLUSION = "($exclusion)";
        public const string CHANGEGROUPNAME = "($changegroupname)";
    }
}
