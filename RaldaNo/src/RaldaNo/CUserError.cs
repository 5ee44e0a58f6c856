/*
 * Holds one text constant and a plain class of four public string fields, all of which start as
 * null.
 */
namespace RaldaNo
{
    public class CUserError
    {
        public const string userUnknown = "unknown user";
    }

    public class CTWSMessage
    {
        public string eventState;
        public string sender;
        public string app;
        public string message;
    }
}
