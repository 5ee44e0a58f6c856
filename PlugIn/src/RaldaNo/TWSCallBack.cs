/*
 * Holds two classes of string constants and a plain message class with four public string fields;
 * none of them has behavior.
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

    public class CGlobalConstante
    {
        public const string unkownUserGuig = "98D3DCAB-2155-4ad9-88BA-97328ED70B74";
    }

}
