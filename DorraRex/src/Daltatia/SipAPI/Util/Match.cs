/*
 * Declares a contract whose single method reports whether a given string matches.
 */
namespace Daltatia.SipAPI.Util
{
    public interface Match
    {
        bool match(string searchString);
    }
}
