using GalaSoft.MvvmLight;

namespace BelteVel.StatsVM
{
    /// <summary>
    /// The view model of the statistics contacts panel (DisplayContacts). Its callers only create
    /// it.
    /// </summary>
    public class ContactsViewModel : ViewModelBase
    {
    }
}
