/*
 * Backs the contacts manager header: it owns a contacts search, shows a status text for each
 * search outcome and toggles whether lists are displayed. On construction it subscribes to search
 * results tagged with the ContactsManager owner and then initializes the search, so results from
 * that search reach onSearchResult. Each result clears or replaces the cached contact list and
 * updates MessageSearch on the UI thread. The cached list is then sent on SEARCH_DISPLAY, also on
 * the UI thread. The list toggle flips a shared parameter and asks the UI to resize the contacts
 * container.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Main;
namespace DaldaLia.ViewModels.Contacts
{
    public class CHeaderManager : ViewModelBase
    {
        CSearch _search;
        /// <summary>
        /// Created on first read, so the Search.Init call in init always has an instance; assigning
        /// a new value replaces it and notifies bindings.
        /// </summary>
        public CSearch Search
        {
            get
            {
                if (_search==null)
                {
                    _search = new CSearch(ESearchOwner.ContactsManager, false, false);
                }
                return _search;
            }
            set
            {
                _search = value;
                RaisePropertyChanged("Search");
            }
        }
        private string _messageSearch;
        /// <summary>
        /// Status text for the last search; inside this class it is only written through
        /// DisplayMessageSearch, which runs on the UI thread.
        /// </summary>
        public string MessageSearch
        {
            get { return _messageSearch; }
            set
            {
                _messageSearch = value;
                RaisePropertyChanged("MessageSearch");
            }
        }

        RelayCommand _command_DisplayLists;
        public RelayCommand Command_DisplayLists
        {
            get
            {
                if (_command_DisplayLists==null)
                {
                    // Created on first read; whether it can execute is decided by canDisplayLists.
                    _command_DisplayLists = new RelayCommand(onDisplayLists,canDisplayLists);
                }
                return _command_DisplayLists;
            }
        }
        /// <summary>
        /// Contacts from the last search. It is cleared on no result, too many results or no
        /// search, and otherwise points at the result's ResultContacts collection.
        /// </summary>
        private ObservableCollection<CContactExt> _searchContactsExt = new ObservableCollection<CContactExt>();

        public CHeaderManager()
        {
            CLogger.Debug("Instanciation de CHeaderManager");
            init();
        }

        private void onDisplayLists()
        {
            try
            {
                // The flag is flipped before the width is sent, so the branch below reads the new
                // value. With a width of 400, showing lists sends 400 and hiding them sends 650. A
                // width of zero or less sends nothing, but the flag stays flipped.
                ViewModelLocator.Parameters.DisplayLists.TypedValue = !ViewModelLocator.Parameters.DisplayLists.TypedValue;
                if (ViewModelLocator.Instance.ContactsManager.ContactsManager.ContaimerItemWidth > 0)
                {
                    if (ViewModelLocator.Parameters.DisplayLists.TypedValue)
                    {
                        CMessengerManager.CONTACTSMANAGER_CHANGEUI.Send(ViewModelLocator.Instance.ContactsManager.ContactsManager.ContaimerItemWidth);
                    }
                    else
                    {
                        CMessengerManager.CONTACTSMANAGER_CHANGEUI.Send(ViewModelLocator.Instance.ContactsManager.ContactsManager.ContaimerItemWidth + 250);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private bool canDisplayLists()
        {
            // Besides returning availability, each query outside smart attendant mode forces
            // DisplayLists back to true. The command is only enabled in smart attendant mode.
            if (!ViewModelLocator.IsSmartAttendant && ViewModelLocator.Parameters.DisplayLists.TypedValue == false)
            {
                ViewModelLocator.Parameters.DisplayLists.TypedValue = true;
            }
            return ViewModelLocator.IsSmartAttendant;
        }

        private void init()
        {
            // The subscription is registered before Search.Init runs, so results sent from then on
            // are received.
            initMessenger();
            CLogger.Debug("Init Search For CHeaderManager");
            Search.Init();
        }

        private void initMessenger()
        {
           // The owner name is the token, so only results sent with the ContactsManager token
           // arrive here.
           CMessengerManager.SEARCH_RESULTS.Receive(this, ESearchOwner.ContactsManager.ToString(), onSearchResult);
        }

        private async void onSearchResult(NotificationMessage<CSearchResultExt> obj)
        {
            try
            {
                string _message = string.Empty;
                CLogger.Debug("la recherche ContactsManager renvoi quelque chose");
                CLogger.Debug("test de l'object CSearchResult");
                CSearchResultExt searchResult = obj?.Content;
                if (searchResult != null)
                {
                    // A zero count with a null or empty Results array is treated as no result.
                    if (searchResult.SearchResult.Count == 0 && (searchResult.SearchResult.Results?.Length ?? 0) == 0)
                    {
                        await DisplayMessageSearch(Language.NoResult);
                        _searchContactsExt.Clear();
                        CLogger.Debug("Pas de résultat");
                    }
                    else if (searchResult.SearchResult.Count > 0 && searchResult.SearchResult.Results == null)
                    {
                        // A positive count with no Results array means the contacts were not
                        // returned, so only the total is shown, for example ManyResult followed by
                        // " (120)".
                        await DisplayMessageSearch(Language.ManyResult + " (" + searchResult.SearchResult.Count + ")");
                        _searchContactsExt.Clear();
                        CLogger.Debug("Trop de résultat");
                    }
                    else
                    {
                        // The cache is cleared before the reassignment; after that, the field
                        // refers to the result's own collection.
                        _searchContactsExt.Clear();
                        await DisplayMessageSearch(string.Empty);
                        _searchContactsExt = searchResult.ResultContacts;
                        send_ToSearchTab();
                    }
                }
                else
                {
                    // A null result means no search. If the selected contact is among the cached
                    // results, the selection is dropped and the settings panel closed before the
                    // cache is cleared.
                    if (ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt != null)
                    {
                        if (_searchContactsExt.FirstOrDefault(c => c.Contact.PersonGuid == ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt.Contact.PersonGuid)!=null)
                        {
                            ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt = null;
                            ViewModelLocator.Instance.ContactsManager.SettingsManager.Command_CloseSettings.Execute(null);
                        }
                    }
                    _searchContactsExt.Clear();
                    CLogger.Debug("Pas de recherche");
                }
                // Runs after each branch, so the cache, empty or not, is sent for display.
                await displaySearch(_message);
                CLogger.Debug("Afficher les résultats");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        private async Task displaySearch(string message)
        {
            // Marshals the send onto the UI thread and waits for it.
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                CMessengerManager.SEARCH_DISPLAY.Send(_searchContactsExt);
            });
        }
        public async Task DisplayMessageSearch(string message)
        {
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                MessageSearch = message;
            });
        }
        private void send_ToSearchTab()
        {
        }
    }
}
