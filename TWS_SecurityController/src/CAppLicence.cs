/*
 * Holds one licence entry as a name paired with a number.
 */
namespace TWS_SecurityController
{
    internal class CAppLicence
    {
        public string name;
        public int number;
    }
}
