/*
 * Holds start-up settings: server and login, debug flag, delay, auto-start and call options; the
 * logging page is shown by default.
 */
namespace ZenvoTec
{
    public class CAppParameters
    {
        public string Servername { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsDebug { get; set; }
        public int Delay { get; set; }
        public bool CanAutoStart { get; set; }
        public bool MakeCall { get; set; }
        public bool DisplayLoggingPage { get; set; } = true;
    }
}
