/*
 * Declares a contacts reader set with a directory, with public and per-user connect operations
 * returning strings.
 */
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface IContactsReaderGeneric
    {
        void SetDirectory(CDirectory directory);
        string ConnectPublic();
        string ConnectPrivate(string userGuid, string username, string email);
    }
}
