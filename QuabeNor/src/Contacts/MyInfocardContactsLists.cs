/*
 * Lets the user pick which contact lists a contact belongs to. On load it takes the main contact
 * view model's shared AllLists collection, whose IsSelected flags drive the command. The command
 * starts an async update that writes the selected list Guids into the contact and saves them
 * through ContactsManager. It sends CONTACTS_UPDATE when the changed list is marked IsInCaller.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using Sharpnado.Tasks;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Messenger;
using DaldaLia;

namespace QuabeNor.Contacts
{
    public class MyInfocardContactsLists : ContentControl, INotifyPropertyChanged
    {
        private RelayCommand<CContactExt> _commandSelectedContactsList;
        private ObservableCollection<CContactsListExt> _allListsLocal;

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// The AllListsLocal setter calls this without a name, so listeners get a null property
        /// name, which WPF treats as all properties changed.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ObservableCollection<CContactsListExt> AllListsLocal
        {
            get { if (_allListsLocal == null) { _allListsLocal = new ObservableCollection<CContactsListExt>(); } return _allListsLocal; }

            set { _allListsLocal = value; RaisePropertyChanged(); }
        }

        public MyInfocardContactsLists()
        {
            Loaded += new RoutedEventHandler(onLoaded);
            Unloaded += new RoutedEventHandler(onUnloaded);
        }


        private void onUnloaded(object sender, RoutedEventArgs e)
        {

        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            // Takes the collection itself, not a copy, so the selection flags set on it are the
            // ones the command reads later.
            AllListsLocal = ViewModelLocator.Instance.Main.MainContact.AllLists;
        }


        #region Property CommandSelectedContactsList

        public RelayCommand<CContactExt> CommandSelectedContactsList
        {
            get
            {
                if (_commandSelectedContactsList == null) { _commandSelectedContactsList = new RelayCommand<CContactExt>(onSelectedContactsList); }

                return _commandSelectedContactsList;
            }
        }

        #endregion

        private void onSelectedContactsList(CContactExt contact)
        {
            // The update runs without being awaited, so the command returns at once and failures
            // are handled by the catch in the async method.
            TaskMonitor.Create(() => onSelectedContactsListAsync(contact));
        }

        private async Task onSelectedContactsListAsync(CContactExt contact)
        {
            try
            {
                var gotes = AllListsLocal.Where(u => u.IsSelected).Select(u => u.Guid).ToList();

                string[] newListsSelected = null;
                // Finds the changed list by comparing counts. Fewer selected than before means one
                // was removed, e.g. [A,B] to [A] gives [B]; otherwise one was added, e.g. [A] to
                // [A,B] gives [B].
                if (gotes.Count < contact.Contact.PersonalInfos.ContactsListsGuids.Count)
                {
                    newListsSelected = contact.Contact.PersonalInfos.ContactsListsGuids.Except(gotes).ToArray();
                }
                else
                {
                    newListsSelected = gotes.Except(contact.Contact.PersonalInfos.ContactsListsGuids).ToArray();
                }
                contact.Contact.PersonalInfos.ContactsListsGuids = gotes;
                contact = await ViewModelLocator.Instance.ContactsManager.SetPersonInListAndRefreshMyPeople(contact);
                // Only the first changed list is checked.
                if (AllListsLocal.FirstOrDefault(u => u.Guid == newListsSelected.FirstOrDefault()).ContactsList.IsInCaller)
                {
                    CMessengerManager.CONTACTS_UPDATE.Send();
                }

            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
