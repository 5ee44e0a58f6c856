namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// CServiceStatus is a class that contain global varaible regarding the current status of the Service
    /// </summary>
    public class CServiceStatus
    {
        /// <summary>
        /// Indicate if the Service is stopping
        /// </summary>
        public static bool IsServiceStopping { get; set; }
    }
}
