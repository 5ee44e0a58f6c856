/*
 * Root view model for the stats screens. Its constructor starts an asynchronous initialization
 * through TaskMonitor, which awaits the preferences singleton's authorization loading before
 * creating the menu, general stats, dashboard and contacts view models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Sharpnado.Tasks;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using BelteVel.StatsVM;

namespace BelteVel
{
    public class StatsViewModel : ViewModelBase
    {
        public MenuViewModel MenuVM { get; private set; }
        public GeneralStatsViewModel GeneralStatsVM { get; private set; }
        public DashboardViewModel DashboardVM { get; private set; }
        public ContactsViewModel ContactsVM { get; private set; }
        public StatsPreferencesViewModel StatsPreferencesVM { get { return StatsPreferencesViewModel.Instance; } }

        public StatsViewModel()
        {
            TaskMonitor.Create(initVM);
        }

        private async Task initVM()
        {
            await StatsPreferencesVM.InitAutorisations();

            MenuVM = new MenuViewModel();
            GeneralStatsVM = new GeneralStatsViewModel();
            DashboardVM = new DashboardViewModel();
            ContactsVM = new ContactsViewModel();

            // The children are assigned after construction and read null until then, so these
            // notifications are what let existing bindings pick up the new instances.
            RaisePropertyChanged("MenuVM");
            RaisePropertyChanged("GeneralStatsVM");
            RaisePropertyChanged("DashboardVM");
            RaisePropertyChanged("ContactsVM");

        }

        public string Version
        {
            get
            {
                // The file version is read from the assembly that defines this view model.
                return FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(GetType()).Location).FileVersion;
            }
        }

    }
}
