namespace Telvirex.TWS.Server.SIP
{
    /// <summary>
    /// Log texts of CMonitor (format strings; the arguments are those CMonitor passes).
    /// </summary>
    public static class LOG_INFO
    {
        public const string WEB_REGISTER_VIRTUAL_SIP = "CMonitor::WebRegisterVirtualSip domain {0} app {1} device {2}";
        public const string WEB_UNREGISTER_VIRTUAL_SIP = "CMonitor::WebUnRegisterVirtualSip domain {0} app {1} device {2}";
        public const string SIP_STOP_USER = "CMonitor::StopUserSIPMonitor user {0}";
        public const string MONITOR_INIT = "CMonitor::Init domain {0} ({1})";
        public const string MONITOR_INIT_PBX_LINK = "CMonitor::Init pbx link {0} {1}:{2} pbx domain {3} audit {4}";
        public const string MONITOR_START = "CMonitor::Start(RestoreMonitor={0})";
        public const string MONITOR_SHUTDOWN = "CMonitor::Shutdown";
        public const string MONITOR_ON_PROVIDER_EVENT = "CMonitor::onProviderEvent domain {0}: monitor lock taken {1}";
        public const string MONITOR_ADD_DEVICE_REQUEST = "CMonitor::addDeviceRequest domain {0} request {1} ({2} pending)";
        public const string MONITOR_WAIT_RESPONSE_EVENT = "CMonitor::waitResponseEvent domain {0} request {1}";
        public const string MONITOR_RESPONSE_EVENT = "CMonitor::waitResponseEvent domain {0} request {1} answered";
        public const string MONITOR_WAIT_RESPONSE_NOT_EVENT = "CMonitor::waitResponseEvent domain {0} request {1} not queued";
        public const string MONITOR_GET_MY_PROVIDER = "CMonitor::GetMyProvider device {0} provider {1}";
    }

    public static class LOG_DEBUG
    {
        public const string DEVICE_ALREADY_SETUP = "CMonitor domain {0} app {1}: device {2} already set up";
        public const string DEVICE_NOT_EXIST = "CMonitor domain {0} app {1}: device {2} does not exist";
        public const string EXCEPTION = "Exception in {0}: {1}";
    }

    public static class LOG_ERROR
    {
        public const string WEB_REGISTER_VIRTUAL_SIP = "WebRegisterVirtualSip";
        public const string WEB_UNREGISTER_VIRTUAL_SIP = "WebUnRegisterVirtualSip";
        public const string AUTOSTART_SIP_MONITOR = "AutoStartSIPMonitor";
        public const string SIP_STOP_USER = "StopUserSIPMonitor";
        public const string CSIP_PROVIDER_RECEIVE_MESSAGE = "CSIPProvider receive message";
        public const string MONITOR_WAIT_RESPONSE_EVENT = "waitResponseEvent";
        public const string CMONITOR_ERROR = "CMonitor domain {0}: {1} ({2}) {3}";
    }
}
