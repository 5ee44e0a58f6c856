using TWS_Context;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// CParameters class that hold all parameter of EventServer
    /// </summary>
    public class CParameters
    {
        /// <summary>
        /// allows to activate/deactivate the functions of my "Telephone Presence" in EventServer
        /// (Corresponds to the setting "COMMON -> MyPhone Enabled" of the "Connection Kit".)
        /// this setting is stored on the database
        /// </summary>
        public static bool TelephonyPresenceEnabled
        {
            get
            {
                // The value is read once and cached for the life of the process, so later changes
                // in the database take effect only after a restart.
                if (!teleEnabled.HasValue)
                {
                    teleEnabled = CContext.Controllers.Parameters.GetValue("TelephonyPresenceEnabled", false);
                }
                return teleEnabled.Value;
            }
        }
        #region Private Attributs
        /// <summary>
        /// check TelephonyPresenceEnabled property
        /// </summary>
        private static bool? teleEnabled = null;

        private static bool? checkResolver = null;

        /// <summary>
        /// The interrogation of the telephone exchange with each call can slow the system considerably. 
        /// This switch will allow the time required to call resolution to be measured and the system load to be estimated.
        /// </summary>
        public static bool CheckCallSupervisionResolver
        {
            get
            {
                // Read once and cached like TelephonyPresenceEnabled; missing settings default to
                // false.
                if (!checkResolver.HasValue)
                {
                    checkResolver = CContext.Controllers.Parameters.GetValue("CheckCallSupervisionResolver", false);
                }
                return checkResolver.Value;
            }
        }

        #endregion
    }
}
