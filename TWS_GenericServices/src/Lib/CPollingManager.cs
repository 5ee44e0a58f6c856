/*
 * Starts the background check and cleanup tasks. The constructor reads the cleanup parameters with
 * their defaults and keeps none of the values. Start() then launches every task in a fixed order.
 * Because the class derives from MarshalByRefObject, an instance can be used by reference across
 * application domain boundaries.
 */
using TWS_Context;
using TWS_Interfaces;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CPollingManager : System.MarshalByRefObject
    {
        public CPollingManager()
        {
            // Each result is discarded. Only the lookups and the defaults they pass are made here.
            CContext.Controllers.Parameters.GetValue(CConstantsParameters.CLEAN_CallLog_Time, "00:30", null, null);
            CContext.Controllers.Parameters.GetValue<int>(CConstantsParameters.CLEAN_CallLog_RestartTime, 30);
            CContext.Controllers.Parameters.GetValue<int>(CConstantsParameters.CLEAN_CallLog_Days, 30);
            CContext.Controllers.Parameters.GetValue<int>(CConstantsParameters.CLEAN_CallLog_Files_Days, 30);
            CContext.Controllers.Parameters.GetValue(CConstantsParameters.CLEAN_Mail_Time, "00:30", null, null);
            CContext.Controllers.Parameters.GetValue<int>(CConstantsParameters.CLEAN_Mail_Days, 0);
            CContext.Controllers.Parameters.GetValue<int>(CConstantsParameters.CLEAN_Mail_RestartTime, 300);
            CContext.Controllers.Parameters.GetValue(CConstantsParameters.CLEAN_Stats_Time, "00:30", null, null);
            CContext.Controllers.Parameters.GetValue<int>(CConstantsParameters.CLEAN_Stats_Days, 1095);
        }

        public void Start()
        {
            // The service check runs only when the autocheck parameter is true, which is also its
            // default.
            if (CContext.Controllers.Parameters.GetValue(CConstantsParameters.CLEAN_ANY_Run_Autocheck, true))
            {
                CTask.Start<CCheck_Services>();
            }

            // The cleaner tasks start in this order: call logs, stats, tokens, mail, presence,
            // then chat.
            CTask.Start<CClean_CallLog>();
            CTask.Start<CClean_Stats>();
            CTask.Start<CClean_Token>();
            CTask.Start<CClean_Mail>();
            CTask.Start<CClean_Presence>();
            CTask.Start<CClean_Chat>();
        }
    }
}
