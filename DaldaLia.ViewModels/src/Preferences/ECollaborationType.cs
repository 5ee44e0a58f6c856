/*
 * Lists the collaboration choices: directory, calendar, or both.
 */
namespace DaldaLia.ViewModels.Preferences
{
    public enum ECollaborationType
    {
        DIRECTORY,
        CALENDAR,
        BOTH
    }
}
