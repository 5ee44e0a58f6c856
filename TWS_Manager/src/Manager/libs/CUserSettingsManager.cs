/*
 * Reads the first user-settings record stored in the local database.
 */
using ZenvoTec;
using ZenvoTec.LocalDatabase;

namespace TWS_Manager.Manager.libs
{
    public class CUserSettingsManager
    {
        public CUserSettingsDb Load()
        {
            return CTwsManager.DbLiteManager.GetFirst<CUserSettingsDb>();
        }
    }

}
