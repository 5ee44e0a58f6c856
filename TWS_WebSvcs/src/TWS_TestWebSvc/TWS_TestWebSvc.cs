using System;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Factory;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_TestWebSvc
{
    /// <summary>
    /// Test web service: drops a database when the password matches the install parameter
    /// TWS_TestWebSvc_Password. With no such parameter set, nothing is dropped.
    /// </summary>
    public class TWS_TestWebSvc : ITestService
    {
        public const string PasswordParameter = "TWS_TestWebSvc_Password";

        public TWS_TestWebSvc()
        {
            CFactory.Init();
        }

        /// <summary>
        /// 0 when dropped; unauthorizedAction for a wrong or unset password; actionFailed when
        /// the database fails.
        /// </summary>
        public int TWS_DropDatabase(EDorsaLix databaseName, string password)
        {
            try
            {
                string expected = CContext.Controllers.Parameters.GetValue(PasswordParameter, string.Empty);
                if (string.IsNullOrEmpty(expected) || password != expected)
                {
                    CLogger.Warn("TWS_DropDatabase({0}) refused", databaseName);
                    return (int)EError.unauthorizedAction;
                }
                CResult result = CContext.Database.DropDatabase(databaseName);
                return result.Ok ? (int)EError.ok : (int)EError.actionFailed;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return (int)EError.actionFailed;
            }
        }
    }
}
