/*
 * Pairs a server command with five string parameters; the constructor is private.
 */
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
    public class TWS_Command
    {
        public TWS_ServerCommand m_Cmd;

        public string[] m_Param;

        private TWS_Command()
        {
            m_Param = new string[5];
        }
    };
}
