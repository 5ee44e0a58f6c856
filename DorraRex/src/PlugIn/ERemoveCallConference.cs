/*
 * Names two outcomes, clear and restore, with implicit values 0 and 1.
 */
namespace PlugIn
{
    public enum ERemoveCallConference
    {
        clear,
        restore
    }
}
