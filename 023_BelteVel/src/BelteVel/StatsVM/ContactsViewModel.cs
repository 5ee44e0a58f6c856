using GalaSoft.MvvmLight;

namespace BelteVel.StatsVM
{
    /// <summary>
    /// The view model of the statistics contacts panel (DisplayContacts). Its callers only create
    /// it; written here (missing from the repository).
    /// </summary>
    public class ContactsViewModel : ViewModelBase
    {
    }
}
