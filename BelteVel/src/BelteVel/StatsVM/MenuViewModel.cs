/*
 * Builds the two tab entries of the statistics menu, each a CMenuItem whose caption comes from the
 * Language resources and whose Parameter string names the page. The list is built in the
 * constructor and again on every language-changed message, so captions follow the chosen language.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using BelteVel.StatsManager;
using DaldaLia;
using GalaSoft.MvvmLight.Ioc;
using RaldaNo;

namespace BelteVel.StatsVM
{
    public class MenuViewModel : ViewModelBase
    {
        private ObservableCollection<IMenuItem> _menuTabsItems;

        public ObservableCollection<IMenuItem> MenuTabsItems
        {
            get { return _menuTabsItems; }
            set { _menuTabsItems = value; RaisePropertyChanged(); }
        }

        public MenuViewModel()
        {
            CMessengerManager.LANGUAGECHANGED.Receive(
                this,
                onLanguageChanged);

            makeMenuTabs();
        }

        private void onLanguageChanged(string obj)
        {
            makeMenuTabs();
        }

        public void makeMenuTabs()
        {
            ObservableCollection<IMenuItem> buttons = new ObservableCollection<IMenuItem>
            {
                new CMenuItem {Text = Language.STATS_Dashboard, Parameter = "DASHBOARD"},
                new CMenuItem {Text = Language.STATS_GeneralStats, Parameter = "STATS"},
            };

            // A whole new collection is assigned rather than edited in place, so the setter raises
            // the change notification and bound views reload the tabs.
            MenuTabsItems = buttons;
        }
    }
}
