/*
 * Pairs a user name with its password as two public fields.
 */
namespace EvlaNex
{
    public class CUserPassword
    {
        public string username;
        public string password;
    }
}
