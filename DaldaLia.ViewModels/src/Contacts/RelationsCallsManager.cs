/*
 * Fills ContactsRelationsCalls with the relation-call contacts for the party of a call. Messenger
 * handlers for direct calls, queue updates and drag-and-drop decide, under parameter flags,
 * whether to search. searchRC looks up relation calls by person guid when the user has directory
 * info, otherwise by public number. It records the matched id in _currentIdRC and refills the list
 * sorted by TransferCount. Each entry point then sends the resulting count on its own SHOW
 * message. _searchVersion lets a newer refill stop an older one that is still waiting on a server
 * lookup.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Sharpnado.Tasks;
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Linq;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Messenger;
using BrideNor;

namespace DaldaLia.ViewModels.Contacts
{
    public class RelationsCallsManager : ViewModelBase
    {
        /// <summary>
        /// Holds the person guid or public number whose relation calls are on screen, or null.
        /// searchRC sets it only when the lookup returned at least one relation call, and
        /// thisRelationCallIsAlreadyDisplayed compares against it to skip repeat searches.
        /// </summary>
        private string _currentIdRC = null;

        /// <summary>
        /// Incremented each time the list is refilled, so an older fill stops adding entries.
        /// </summary>
        private int _searchVersion = 0;

        /// <summary>
        /// The refill code clears and adds to the existing instance instead of assigning a new one,
        /// so bindings see item changes without a property-changed event.
        /// </summary>
        public ObservableCollection<CContactExt> ContactsRelationsCalls
        {
            get
            {
                return _contactsRelationsCalls;
            }
            set
            {
                _contactsRelationsCalls = value;
                RaisePropertyChanged("ContactsRelationsCalls");
            }
        }
        ObservableCollection<CContactExt> _contactsRelationsCalls = new ObservableCollection<CContactExt>();

        public RelationsCallsManager()
        {
            initMessenger();
        }

        public void Init()
        {
            // The manager's initialization runs in the background, and Init returns before it
            // finishes.
            TaskMonitor.Create(() => CTwsManager.RelationCallManager.InitAsync());
        }

        private void initMessenger()
        {
            // The call subscription is keyed by the current user's guid, so construction reads
            // ViewModelLocator.Instance.Main.MyUser.User.Guid and needs it set by then.
            CMessengerManager.GENERICEVENT_CALL.Receive(this, ViewModelLocator.Instance.Main.MyUser.User.Guid, onReceiveCall);
            CMessengerManager.GENERICEVENT_CALLQUEUE.Receive(this, onReceiveCallQueue);
            CMessengerManager.RELATIONCALL_SEARCHONCALLINCALLQUEUE.Receive(this, onSearchRCbyDragAndDropFromCallQueue);
            CMessengerManager.RELATIONCALL_SEARCHONCALLINDIRECTCALL.Receive(this, onSearchRCbyDragAndDropFromCall);
        }

        /// <summary>
        /// On an UPDATE of a queued connection whose user is the one displayed, this reruns the
        /// search with null. searchRC then gets no relation calls, clears the list and the count
        /// sent is 0.
        /// </summary>
        async void onReceiveCallQueue(NotificationMessage<CGenericQueuedCCo> obj)
        {
            try
            {
                if (ViewModelLocator.Parameters.AuthorizeRC.TypedValue)
                {
                    CGenericQueuedCCo queuedCCo = obj.Content;
                    if (queuedCCo != null && queuedCCo.m_QueueConnections.m_currentState == EConnectionState.UPDATE)
                    {
                        CGenericUser user = queuedCCo.m_QueueConnections.m_Users;
                        if (thisRelationCallIsAlreadyDisplayed(user))
                        {
                            await searchRConDragAndDrop(null);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Uses the same key choice as searchRC: PersonGuid when the user has both a person guid
        /// and a directory guid, otherwise m_publicUserNumber. A null user, or one with neither
        /// key, never matches. Example: with _currentIdRC "123", a user with no directory info and
        /// number "123" returns true.
        /// </summary>
        private bool thisRelationCallIsAlreadyDisplayed(CGenericUser user)
        {
            if (user == null)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(user.PersonGuid) && user.DirectoryInfos != null && !string.IsNullOrEmpty(user.DirectoryInfos.DirectoryGuid))
            {
                if (_currentIdRC == user.PersonGuid)
                {
                    return true;
                }
            }
            else if (!string.IsNullOrEmpty(user.m_publicUserNumber))
            {
                if (_currentIdRC == user.m_publicUserNumber)
                {
                    return true;
                }
            }
            return false;
        }

        async void onReceiveCall(NotificationMessage<CGenericCCo[]> obj)
        {
            try
            {
                if (ViewModelLocator.Parameters.AuthorizeRC.TypedValue)
                {
                    CGenericCCo[] CCos = obj.Content;
                    if (CCos != null && CCos.Length > 0)
                    {
                        foreach (CGenericCCo cco in CCos)
                        {
                            if (cco != null && cco.m_Connections != null)
                            {
                                foreach (CGenericConnection connection in cco.m_Connections)
                                {
                                    if (connection != null)
                                    {
                                        if (connection.m_connectionDirection == EConnectionDirection.INBOUND)
                                        {
                                            if (ViewModelLocator.Parameters.IsDisplayRCOnAnswerCall.TypedValue)
                                            {
                                                // Takes the first non-null user. It is null when
                                                // every entry is null, and on UPDATE that null case
                                                // clears the list.
                                                CGenericUser user = connection.m_Users.Where(u => u != null).FirstOrDefault();
                                                if (connection.m_currentState == EConnectionState.RINGING)
                                                {
                                                    // A RINGING call is searched only if its user is not
                                                    // already displayed, so repeated ringing events do
                                                    // not refill the list.
                                                    if (!this.thisRelationCallIsAlreadyDisplayed(user))
                                                    {
                                                        await searchRConIncoming(connection);
                                                    }
                                                }
                                                else if (connection.m_currentState == EConnectionState.UPDATE)
                                                {
                                                    // Because the id is reset first, the check below can
                                                    // only pass through user == null. An inbound UPDATE
                                                    // with a known user therefore forgets the displayed
                                                    // id but leaves the list as it is.
                                                    _currentIdRC = null;
                                                    if (this.thisRelationCallIsAlreadyDisplayed(user) || user == null)
                                                    {
                                                        await searchRConIncoming(null);
                                                    }
                                                }
                                            }
                                        }
                                        if (connection.m_connectionDirection == EConnectionDirection.OUTBOUND)
                                        {
                                            if (ViewModelLocator.Parameters.IsDisplayRCOnOutgoingCall.TypedValue)
                                            {
                                                CGenericUser user = connection.m_Users.Where(u => u != null).FirstOrDefault();
                                                if (connection.m_currentState == EConnectionState.RINGING)
                                                {
                                                    if (!this.thisRelationCallIsAlreadyDisplayed(user))
                                                    {
                                                        await searchRConOutgoing(connection);
                                                    }
                                                }
                                                else if (connection.m_currentState == EConnectionState.UPDATE)
                                                {
                                                    // Unlike the inbound branch, the id is kept here, so
                                                    // an UPDATE for the displayed user, or with no user,
                                                    // clears the list through searchRConOutgoing(null).
                                                    if (this.thisRelationCallIsAlreadyDisplayed(user) || user == null)
                                                    {
                                                        await searchRConOutgoing(null);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        private async void onSearchRCbyDragAndDropFromCall(NotificationMessage<CGenericConnection> genericConnection)
        {           
            try
            {
                if(ViewModelLocator.Parameters.AuthorizeRC.TypedValue && ViewModelLocator.Parameters.IsDisplayRCOnDragAndDrop.TypedValue)
                {
                    // A null Content or m_Users throws and the catch logs it.
                    CGenericUser user = genericConnection.Content.m_Users.Where(u => u != null).FirstOrDefault();
                    // Dropping the call whose party is already displayed does nothing, so the list
                    // is not rebuilt needlessly.
                    if (!thisRelationCallIsAlreadyDisplayed(user))
                    {
                        await searchRConDragAndDrop(genericConnection.Content);
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
        /// <summary>
        /// Has no try/catch. A missing message, content or user leads to a clearing search with
        /// null instead of an exception.
        /// </summary>
        private async void onSearchRCbyDragAndDropFromCallQueue(NotificationMessage<CGenericQueueConnection> genericQueueConnection)
        {
            if (ViewModelLocator.Parameters.AuthorizeRC.TypedValue && ViewModelLocator.Parameters.IsDisplayRCOnDragAndDrop.TypedValue)
            {
                if(genericQueueConnection == null || genericQueueConnection.Content == null || genericQueueConnection.Content.m_Users == null)
                {
                    await searchRConDragAndDrop(null);
                }
                else
                {
                    CGenericUser user = genericQueueConnection.Content.m_Users;
                    if (!thisRelationCallIsAlreadyDisplayed(user))
                    {
                        // Wraps the single queued user in a new connection, so searchRC handles it
                        // like a direct call.
                        CGenericConnection genericConnection = new CGenericConnection();
                        genericConnection.m_Users = new CGenericUser[] { user };
                        await searchRConDragAndDrop(genericConnection);
                    }
                    
                }
            }
        }
        /// <summary>
        /// The three wrappers differ only in the message that carries the count. The count is read
        /// after searchRC completes, so it includes the entries added by that search.
        /// </summary>
        private async Task searchRConDragAndDrop(CGenericConnection genericConnection)
        {
            await searchRC(genericConnection);
            CMessengerManager.SHOW_RELATIONSCALLS_LIST_DRAGANDROP.Send(ContactsRelationsCalls.Count);
        }

        private async Task searchRConIncoming(CGenericConnection genericConnection)
        {
            await searchRC(genericConnection);
            CMessengerManager.SHOW_RELATIONSCALLS_LIST_INCOMING.Send(ContactsRelationsCalls.Count);
        }

        private async Task searchRConOutgoing(CGenericConnection genericConnection)
        {
            await searchRC(genericConnection);
            CMessengerManager.SHOW_RELATIONSCALLS_LIST_OUTGOING.Send(ContactsRelationsCalls.Count);
        }

       
        private async Task searchRC(CGenericConnection genericConnection)
        {
            CRelationCall[] relationsCalls = null;
            // Cleared first, so when nothing matches nothing is marked as displayed and the next
            // event for the same user searches again.
            _currentIdRC = null;
            if (genericConnection != null)
            {
                CGenericUser user = genericConnection.m_Users.Where(u => u != null).FirstOrDefault();
                // Example: a user with PersonGuid "p1" and DirectoryGuid "d1" is looked up by
                // "p1"; two results set _currentIdRC to "p1", while zero results leave it null.
                if (!string.IsNullOrEmpty(user.PersonGuid) && user.DirectoryInfos != null && !string.IsNullOrEmpty(user.DirectoryInfos.DirectoryGuid))
                {
                    relationsCalls = CTwsManager.RelationCallManager.GetRelationsCallsByPersonGuid(user.PersonGuid);
                    if (relationsCalls != null && relationsCalls.Length > 0)
                    {
                        _currentIdRC = user.PersonGuid;
                    }
                }
                else
                {
                    // The number branch reads m_Users[0] rather than the first non-null user. The
                    // two agree when the first entry is not null.
                    if (!string.IsNullOrEmpty(genericConnection.m_Users[0].m_publicUserNumber))
                    {
                        relationsCalls = CTwsManager.RelationCallManager.GetRelationsCallsByNumber(genericConnection.m_Users[0].m_publicUserNumber);
                        if (relationsCalls != null && relationsCalls.Length > 0)
                        {
                            _currentIdRC = genericConnection.m_Users[0].m_publicUserNumber;
                        }
                    }
                }
            }
            // Runs even when relationsCalls is null, which is how a null connection or a failed
            // lookup empties the list.
            await setContactsExtByRelationCalls(relationsCalls);
        }

        private async Task setContactsExtByRelationCalls(CRelationCall[] relationsCalls)
        {
            //Vider la liste et l'alimenter à nouveau
            int version = ++_searchVersion;
            ContactsRelationsCalls.Clear();
            if (relationsCalls != null)
            {
                //Trier la liste par ordre décroissant
                foreach (CRelationCall rc in relationsCalls.OrderByDescending(u => u.TransferCount))
                {
                    if (version != _searchVersion)
                    {
                        break;
                    }
                    // Each entry is awaited before the next is added, so the list keeps the sorted
                    // order.
                    await addContactExtInContactsRelationsCalls(rc);
                }
            }
        }

        private async Task addContactExtInContactsRelationsCalls(CRelationCall rc)
        {
            if (!string.IsNullOrEmpty(rc.ToGuid))
            {
                // Awaited: the guid lookup and its number fallback finish before the next entry,
                // so entries are added in sorted order before the caller sends the count.
                if (!await this.addContactExtInContactsRelationsCallsByPersonGuid(rc.ToGuid))
                {
                    // Falls back to the number when the guid yielded no contact, so each relation
                    // call still produces one entry.
                    addContactExtInContactsRelationsCallsByNumber(rc.ToNumber);
                }
                
            }
            else
            {
                addContactExtInContactsRelationsCallsByNumber(rc.ToNumber);
            }
        }

        /// <summary>
        /// Checks the local people list first and calls the server only when the guid is not found
        /// there. Returns false only when the server returns no contact for a still-current search,
        /// which triggers the number fallback in the caller.
        /// </summary>
        private async Task<bool> addContactExtInContactsRelationsCallsByPersonGuid(string toGuid)
        {
            //On cherche dans la liste de contacts
            CContactExt contactExt = ViewModelLocator.Instance.ContactsManager.MyPeople.FirstOrDefault(c => c.Contact.PersonGuid == toGuid);
            if (contactExt != null)
            {
                ContactsRelationsCalls.Add(contactExt);
            }
            else
            {
                //On fait un appel serveur
                int version = _searchVersion;
                CContact contact = await CWebServicesManager.Instance.User.TWS_GetPersonAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, toGuid, false);
                // The version is re-read after the await. A newer refill may have cleared the list
                // in the meantime.
                if (version != _searchVersion)
                {
                    // Returns true when stale, so the caller adds no fallback entry to the newer
                    // list.
                    return true;
                }
                if (contact != null)
                {
                    ContactsRelationsCalls.Add(new CContactExt(contact, ViewModelLocator.Instance.Main.MyUser));
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Needs no version check: it is synchronous and runs only right after the version was
        /// confirmed current. It uses the first contact in MyPeople with a phone equal to toNumber.
        /// Otherwise it adds a placeholder named after the number, with that number as a SipEntry,
        /// so a null or empty number still adds an entry.
        /// </summary>
        private void addContactExtInContactsRelationsCallsByNumber(string toNumber)
        {
            //On cherche dans la liste de contacts par numero
            CContactExt contactExt = ViewModelLocator.Instance.ContactsManager.MyPeople.FirstOrDefault(c => c.Contact.Phones.FirstOrDefault(u => u.Value == toNumber) != null);
            if (contactExt != null)
            {
                ContactsRelationsCalls.Add(contactExt);
            }
            else
            {
                //On crée un contact
                CContact contact = new CContact();
                contact.Lastname = toNumber;
                contact.Phones.Add(new CContactInfo()
                {
                    Value = toNumber,
                    Type = EContactInfoType.SipEntry
                });
                if (contact != null)
                {
                    ContactsRelationsCalls.Add(new CContactExt(contact, ViewModelLocator.Instance.Main.MyUser));
                }
            }
        }
    }
}
