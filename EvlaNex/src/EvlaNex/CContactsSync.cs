/*
 * Imports contacts from a directory source into the database, one run at a time per company, on a
 * background thread. Start resets the directory's result, puts the instance in its company's queue
 * in a static dictionary, and starts a worker thread for that queue if none is alive. The worker
 * calls RunSync for each queued instance and waits 25 seconds before taking the next. RunSync
 * reads and filters contacts, saves them, then adjusts group membership, deletes or disables stale
 * contacts and removes orphaned photo files. Completed stores the result and raises End. The
 * queues and thread fields are shared across threads and are only changed under one static lock.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TWS_Context;
using DorsaLix;
using RaldaNo;
using TWS_Logger;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.IO;

namespace EvlaNex
{
    /// <summary>
    /// Each instance is one run for one directory: a global run when the owner guid is empty, a
    /// user run otherwise. Start hands it to the company's worker thread, which calls RunSync and
    /// removes it from the queue afterwards.
    /// </summary>
    public class CContactsSync
    {
        /// <summary>
        /// Guards dsyncs, every CSync queue and every SyncThread field; Start and all worker
        /// threads take it.
        /// </summary>
        private static readonly object _LOCK = new object();
        /// <summary>
        /// Keyed by company guid: the owner guid for a user run, or the company of the directory's
        /// domain for a global run. Entries are added in Start and never removed here.
        /// </summary>
        private static Dictionary<string, CSync> dsyncs = new Dictionary<string, CSync>();
        /// <summary>
        /// Returns the live dictionary, so callers see it change while worker threads run.
        /// </summary>
        public static Dictionary<string, CSync> Dsyncs
        {
            get
            {
                return dsyncs;
            }
        }
        private CDirectory _directory;
        private CCollaborationInfos _collaborationInfos;
        /// <summary>
        /// Handed to the reader as SourceContacts along with the owner guid.
        /// </summary>
        private List<object> _contacts;
        /// <summary>
        /// Null, empty or whitespace selects a global run in Start,
        /// LoadSyncResultAndAssignCollaborationInfos and Completed. The deletion branches in
        /// RunSync test for null only.
        /// </summary>
        private string _guidOwner;
        /// <summary>
        /// JSON text read once in the constructor and parsed again for each contact in
        /// ShouldBeIgnored.
        /// </summary>
        private string _mapping;

        /// <summary>
        /// The worker loop for one company queue; the argument is that company's CSync.Syncs.
        /// </summary>
        private static void SyncProcess(object syncQueue)
        {
            Queue<CContactsSync> syncs = (Queue<CContactsSync>)syncQueue;
            try
            {
                while (true)
                {
                    CContactsSync current;
                    lock (CContactsSync._LOCK)
                    {
                        // Checking for an empty queue and clearing SyncThread under the same lock
                        // as Start means a concurrent Start either enqueues before this check, and
                        // the loop picks the item up, or sees a null SyncThread and starts a new
                        // thread.
                        if (syncs.Count == 0)
                        {
                            // The thread only received the queue, so its CSync entry is found by
                            // reference equality with that queue.
                            foreach (CSync s in dsyncs.Values.Where(s => s.Syncs == syncs))
                            {
                                s.SyncThread = null;
                            }
                            break;
                        }
                        // Peek rather than Dequeue keeps the running item at the head until after
                        // the pause below.
                        current = syncs.Peek();
                    }
                    // Runs outside the lock, so Start calls for the same company are not blocked
                    // during a long sync. RunSync handles its own exceptions and finishes through
                    // Completed.
                    current.RunSync();
                    // A fixed 25-second gap between two runs for the same company.
                    System.Threading.Thread.Sleep(25000);
                    lock (CContactsSync._LOCK)
                    {
                        syncs.Dequeue();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception that escapes the loop discards every pending run for the company
                // without running it. Clearing SyncThread lets the next Start create a fresh
                // worker.
                CLogger.Error(ex);
                lock (CContactsSync._LOCK)
                {
                    syncs.Clear();
                    foreach (CSync s in dsyncs.Values.Where(s => s.Syncs == syncs))
                    {
                        s.SyncThread = null;
                    }
                }
            }
        }
        public string OwnerGuid
        {
            get
            {
                return _guidOwner;
            }
        }
        /// <summary>
        /// Raised at the end of Completed on the worker thread, after the result has been stored.
        /// If Completed throws before that point, End is not raised.
        /// </summary>
        public event Action<CContactsSync> End;
        /// <summary>
        /// The result of this run as it stands: the directory's for a global run, the owner's
        /// collaboration infos' for a user run.
        /// </summary>
        public CSyncResult ToSyncResult()
        {
            return string.IsNullOrEmpty(_guidOwner) ? _directory.LastSync : CollaborationInfos?.LastSync;
        }
        public CDirectory Directory
        {
            get
            {
                return this._directory;
            }
        }
        public CCollaborationInfos CollaborationInfos
        {
            get
            {
                return _collaborationInfos;
            }
            private set
            {
                _collaborationInfos = value;
            }
        }

        /// <summary>
        /// The mapping parameter is read here, so later changes to it only affect instances built
        /// afterwards.
        /// </summary>
        public CContactsSync(CDirectory directory, string guidOwner, List<object> contacts)
        {
            this._directory = directory;
            this._contacts = contacts;
            this._guidOwner = guidOwner;
            this._mapping = CContext.Controllers.Parameters.GetValue<string>("contacts_attributes_mapping");
        }

        public void Start()
        {
            try
            {
                lock (CContactsSync._LOCK)
                {
                    // The directory's LastSync is reset for user runs as well as global ones. A
                    // global run later reuses this same object as its progress record.
                    if (this._directory.LastSync == null)
                    {
                        this._directory.LastSync = new CSyncResult();
                    }
                    this._directory.LastSync.Reset();
                    this._directory.LastSync.Guid = this._directory.Guid;

                    var companyguid = _guidOwner;
                    if (String.IsNullOrWhiteSpace(_guidOwner))
                    {
                        //Global directory
                        companyguid = CContext.Database.Queryable<CDomain>().FirstOrDefault(d => d.Guid == _directory.DomainGuid).CompanyGuid;
                    }
                    if (!dsyncs.ContainsKey(companyguid))
                    {
                        dsyncs.Add(companyguid, new CSync());
                    }
                    dsyncs[companyguid].Syncs.Enqueue(this);
                    // A new thread is started only when there is none or the previous one has
                    // ended. Otherwise the running worker will reach this item in turn.
                    if (dsyncs[companyguid].SyncThread == null || dsyncs[companyguid].SyncThread.IsAlive == false)
                    {
                        dsyncs[companyguid].SyncThread = new Thread(SyncProcess);
                        // The thread receives the queue object itself and is matched back to its
                        // entry by that reference.
                        dsyncs[companyguid].SyncThread.Start(dsyncs[companyguid].Syncs);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        /// <summary>
        /// Checks run in a fixed order: null, names, user account or contact details, then the
        /// custom-field mapping. Returning true excludes the contact. An exception while checking
        /// is logged and the contact is kept.
        /// </summary>
        private bool ShouldBeIgnored(CContact contact)
        {
            try
            {
                if (contact == null)
                {
                    return true;
                }
                // Null parts concatenate as empty text, so a contact with no first name, last name
                // or company is excluded.
                if (String.IsNullOrWhiteSpace(contact.Firstname + contact.Lastname + contact.Company))
                {
                    CLogger.Info("CContactsSync.ShouldBeIgnored Excluding:" + (contact.DirectoryInfos != null ? contact.DirectoryInfos.ExternalKey : "NULL") + " no relevent name attribute");
                    return true;
                }
                // Contacts named administrator or admin return false at once, so they also skip
                // the mapping filters.
                if (contact.IsUser && !String.IsNullOrWhiteSpace(contact.UserInfos.Username))
                {
                    if (contact.UserInfos.Username.ToLower() == "administrator" || contact.UserInfos.Username.ToLower() == "admin")
                    {
                        return false;
                    }
                    else
                    {
                        // Takes the domain guid of the first other user contact with the same
                        // username and a different guid. Any such match excludes this contact.
                        string anotheruserguid = CContext.Database.Queryable<CContact>().Where(u => u.IsUser && u.UserInfos.Username == contact.UserInfos.Username && u.Guid != contact.Guid).Select(u => u.DomainGuid).FirstOrDefault();
                        if (anotheruserguid != null)
                        {
                            // Stays "?" when the domain is not in the cache; it is only used in
                            // the log line.
                            string anothercompany = "?";
                            CDomain domain = CContext.Caches.Domain.Get(anotheruserguid);
                            if (domain != null)
                            {
                                anothercompany = domain.Name;
                            }
                            CLogger.Info("User " + contact.UserInfos.Username + " already exist in company " + anothercompany + ". Ignored.");
                            return true;
                        }
                    }
                }
                else if (contact.Phones == null || contact.Phones.All(p => String.IsNullOrWhiteSpace(p.Value)))
                {
                    if (contact.Emails == null || contact.Emails.All(e => String.IsNullOrWhiteSpace(e.Value)))
                    {
                        CLogger.Info("CContactsSync.ShouldBeIgnored Excluding:" + contact.Firstname + " " + contact.Lastname + " has no phone and no email");
                        return true;
                    }
                }
                // The mapping is keyed by custom field label, and each entry has "filter" and
                // "ignored". For example, {"Dept":{"filter":"Sales","ignored":true}} keeps Dept
                // "Sales" but excludes "HR" and contacts with no Dept. With "ignored":false, it
                // excludes "Sales" and keeps the rest.
                if (!String.IsNullOrWhiteSpace(_mapping))
                {
                    JObject mapping = JObject.Parse(_mapping);
                    foreach (var m in _directory.Fields.Customs)
                    {
                        // The label selects the mapping entry, while the field's Key finds the
                        // contact's value below.
                        JToken fieldMapping = mapping[m.Label];
                        if (fieldMapping != null)
                        {
                            string filter = fieldMapping.Value<string>("filter");
                            bool ignored = fieldMapping.Value<bool>("ignored");
                            CContactInfo existing = null;
                            if (contact.Customs != null)
                            {
                                existing = contact.Customs.FirstOrDefault(u => u.Key == m.Key);
                            }
                            if (existing != null)
                            {
                                if ((ignored == true && filter != existing.Value) || (ignored == false && filter == existing.Value))
                                {
                                    CLogger.Info("CContactsSync.ShouldBeIgnored Excluding:" + contact.Firstname + " " + contact.Lastname + " " + m.Label + " " + ignored + " " + filter);
                                    return true;
                                }
                            }
                            else
                            {
                                if (ignored == true)
                                {
                                    CLogger.Info("CContactsSync.ShouldBeIgnored Excluding:" + contact.Firstname + " " + contact.Lastname + " " + m.Label + " " + ignored + " " + filter);
                                    return true;
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return false;
        }
        /// <summary>
        /// Runs one whole sync and always ends in Completed, including after an error.
        /// </summary>
        public void RunSync()
        {
            CSyncResult sync = null;
            CLogger.Info("CContactsSync.Do Starting Synchronize on: " + _directory.Name);
            try
            {
                // Returns the progress object for the run and, in a user run, may set
                // CollaborationInfos.
                sync = LoadSyncResultAndAssignCollaborationInfos();
                sync.Status = EDirectoryUpdateStatus.Connecting;
                // The cutoff for the deletion queries below: contacts whose UpdatedOn is earlier
                // than this are the candidates.
                var started = DateTime.UtcNow;

                CLogger.Info("CContactsSync.Do Starting Update: " + sync.Status + " " + started.ToString());

                List<string> guidsTouched = new List<string>();
                // The reader is used in order: Connect, OpenDatabase, CountContacts, GetContacts,
                // Disconnect.
                IContactsReader contactsReader = CContactsReaderBase.FromDirectory(_directory);
                contactsReader.SourceContactsOwnerGuid = this._guidOwner;
                contactsReader.SourceContacts = this._contacts;
                contactsReader.Connect();

                sync.Status = EDirectoryUpdateStatus.Downloading;
                contactsReader.OpenDatabase();
                CLogger.Info("CContactsSync.Do Counting Contacts");
                // A null count keeps the estimated Total from
                // LoadSyncResultAndAssignCollaborationInfos.
                int? count = contactsReader.CountContacts();
                if (count != null)
                {
                    sync.Total = count.Value;
                    CLogger.Info(sync.Total.ToString() + " contact(s) detected");
                }
                sync.Status = EDirectoryUpdateStatus.Updating;
                int i = 0;
                foreach (CContact c in contactsReader.GetContacts())
                {
                    try
                    {
                        // For the one directory that NeedToUpdateTotal singles out, reading stops
                        // after 100 contacts.
                        if (this.NeedToUpdateTotal(i, 100) == false)
                        {
                            break;
                        }
                        if (c == null)
                        {
                            sync.Failed++;
                        }
                        else if (this.ShouldBeIgnored(c))
                        {
                            sync.Ignored++;
                        }
                        else if (_directory.Type == EDirectoryType.Sage && _directory.SynchroType == EUserImportSynchroType.Create_Only && c.IsNew == true)
                        {
                            sync.Ignored++;
                        }
                        else
                        {
                            if (_directory.Type == EDirectoryType.Sage && c.UserInfos != null)
                            {
                                // Saved Sage users are re-enabled each run, which undoes the
                                // disabling of stale users in Update_Merge mode.
                                c.UserInfos.Enabled = true;
                            }
                            CResult<CContact> saved = CContext.Controllers.Contacts.Save(c, false);
                            // A failed save throws into the catch below, so it counts as Failed
                            // and its guid is not added to guidsTouched.
                            saved.ThrowIfError();
                            guidsTouched.Add(saved.Result.Guid);
                            if (saved.WasNew)
                            {
                                CLogger.Info("CContactsSync.Do New Contact Saved:" + c.Firstname + " " + c.Lastname + " " + c.Company);
                                sync.Created++;
                            }
                            else
                            {
                                CLogger.Info("CContactsSync.Do Contact Saved:" + c.Firstname + " " + c.Lastname + " " + c.Company);
                                sync.Updated++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        sync.Failed++;
                        CLogger.Error(ex);
                    }
                    // Keeps progress within Total: if Total is 2500 and CurrentTotal() reaches
                    // 2501, Total becomes 2600.
                    if (sync.CurrentTotal() > sync.Total)
                    {
                        sync.Total = sync.Total + 100;
                    }
                    i++;
                }
                contactsReader.Disconnect();
                CLogger.Info("CContactsSync.Do Download Complete:" + this._directory.Name + " " + this._directory.Guid);
                if (!String.IsNullOrWhiteSpace(_guidOwner))
                {
                    // In a user run, the infos are reloaded from the database. Their last
                    // Successful, AuthenticationError and ErrorMessage are copied onto sync, and
                    // the deletion branches test sync.Successful.
                    CollaborationInfos = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(c => c.UserGuid == _guidOwner && c.DirectoryGuid == Directory.Guid);
                    if (CollaborationInfos != null && CollaborationInfos.LastSync != null)
                    {
                        sync.Successful = CollaborationInfos.LastSync.Successful;
                        sync.AuthenticationError = CollaborationInfos.LastSync.AuthenticationError;
                        sync.ErrorMessage = CollaborationInfos.LastSync.ErrorMessage;

                    }
                }
                sync.Status = EDirectoryUpdateStatus.Cleaning;

                //ADD USERS TO GROUP
                if (!String.IsNullOrWhiteSpace(_directory.AddInGroup))
                {
                    try
                    {
                        // Touched users are first removed from the groups of every other Sage
                        // directory that has a group, then added to this directory's group. A
                        // failure here is logged and the run goes on.
                        foreach (string key in CContext.Database.Queryable<CDirectory>().Where(d => d.Guid != _directory.Guid && d.Type == EDirectoryType.Sage && !String.IsNullOrEmpty(d.AddInGroup)).Select(d => d.AddInGroup))
                        {
                            CContext.Controllers.Admin.RemoveUsersFromGroup(guidsTouched.ToArray(), key);
                        }
                        CContext.Controllers.Admin.AddUsersToGroup(guidsTouched.ToArray(), _directory.AddInGroup);
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                }

                //DELETE CONTACTS
                string[] guidsToBeDeleted = new string[0];
                RaldaNo.EServerType type;
                // isCollaboration is true when the directory's server type text parses as an
                // EServerType.
                bool isCollaboration = Enum.TryParse<EServerType>(_directory.ServerType.ToString(), out type);
                CLogger.Info("CContactSync.Do Searching for contact to be deleted " + _directory.Name + " updated before: " + started.ToLocalTime().ToString());
                // In collaboration mode, candidates are scoped to the owner when one is set and
                // grouped by owner guid.
                if ((_directory.Type == EDirectoryType.Collaboration_ && isCollaboration == true))
                {
                    CLogger.Info("CContactSync.Do Collaboration mode detected" + type.ToString());
                    var contactsToUpdateQueryable = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == Directory.Guid && c.UpdatedOn < started);
                    if (_guidOwner != null)
                    {
                        contactsToUpdateQueryable = contactsToUpdateQueryable.Where(c => c.DirectoryInfos.OwnerGuid == _guidOwner);
                    }
                    var contactsByRow = contactsToUpdateQueryable.ToArray().GroupBy(c => c.DirectoryInfos.OwnerGuid, c => c.Guid);
                    List<string> guids = new List<string>();
                    foreach (var rows in contactsByRow)
                    {
                        // This skips every group when CollaborationInfos exists and its last sync
                        // is not marked successful. With no CollaborationInfos, all groups are
                        // kept.
                        if (CollaborationInfos != null && (CollaborationInfos == null || CollaborationInfos.LastSync.Successful != true))
                        {
                            continue;
                        }
                        guids.AddRange(rows);
                    }
                    guidsToBeDeleted = guids.ToArray();
                }
                else if (sync.Successful == true)
                {
                    CLogger.Info("CContactSync.Do Last Update is a success");
                    if (_guidOwner == null)
                    {
                        guidsToBeDeleted = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == this._directory.Guid && c.UpdatedOn < started).ToArray().Select(c => c.Guid).ToArray();
                    }
                    else
                    {
                        guidsToBeDeleted = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == this._directory.Guid && c.DirectoryInfos.OwnerGuid == _guidOwner && c.UpdatedOn < started).ToArray().Select(c => c.Guid).ToArray();
                    }

                }
                else if (_guidOwner == null && this._directory.LastSync.Successful != false)
                {
                    CLogger.Info("CContactSync.Do Last Update is a failure");
                    guidsToBeDeleted = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == this._directory.Guid && ((int)c.Type == 0 || (int)c.Type == 1) && c.UpdatedOn < started).ToArray().Select(c => c.Guid).ToArray();
                }
                CLogger.Info("CContactSync.Do " + guidsToBeDeleted.Length + " to be deleted");
                //DELETE CONTACTS
                if (_directory.Type == EDirectoryType.Sage && _directory.SynchroType == EUserImportSynchroType.Update_Merge)
                {
                    // Sage Update_Merge keeps the candidates: their users are disabled and saved,
                    // then removed from this directory's group. Deleted still reports how many
                    // there were.
                    var usersToUpdate = CContext.Database.Queryable<CContact>().Where(c => guidsToBeDeleted.Contains(c.Guid)).ToList();
                    foreach (var user in usersToUpdate)
                    {
                        if (user.UserInfos != null)
                        {
                            user.UserInfos.Enabled = false;
                        }
                        CContext.Database.Save(user);
                    }
                    if (!String.IsNullOrWhiteSpace(_directory.AddInGroup))
                    {
                        CContext.Controllers.Admin.RemoveUsersFromGroup(usersToUpdate.Select(u => u.Guid).ToArray(), _directory.AddInGroup);
                    }
                }
                else
                if (_directory.Type == EDirectoryType.Sage && (_directory.SynchroType == EUserImportSynchroType.Create_Only || _directory.SynchroType == EUserImportSynchroType.Create_Update_Add_Roles))
                {
                    // These Sage modes never delete contacts, and Deleted is reported as 0.
                    guidsToBeDeleted = new string[0];
                }
                else
                {
                    CLogger.Info("CContactSync.Do Deleting " + guidsToBeDeleted.Length + " users");
                    // The second argument is true only for Sage directories.
                    CContext.Controllers.Contacts.Delete(guidsToBeDeleted, _directory.Type == EDirectoryType.Sage);
                }

                //CLEAN OLD PHOTOS
                string photospath = System.IO.Path.Combine(CContext.DataPath, "photos", "contacts");
                // Photo files are named by contact guid. A file is deleted when no contact in any
                // directory has its lower-cased name as its guid; files not named as a guid are
                // kept.
                if (System.IO.Directory.Exists(photospath))
                {
                    foreach (string fn in System.IO.Directory.GetFiles(photospath))
                    {
                        string guid = System.IO.Path.GetFileNameWithoutExtension(fn).ToLower();
                        if (CHelps.IsGuid(guid))
                        {
                            if (CContext.Database.Queryable<CContact>().Where(c => c.Guid == guid).Count() == 0)
                            {
                                System.IO.File.Delete(fn);
                            }
                        }
                    }
                }
                else
                {
                    CLogger.Warn(photospath + "' does not exist ?");
                }
                sync.Deleted = guidsToBeDeleted.Length;
                sync.Duration = (int)(DateTime.UtcNow - started).TotalSeconds;
                sync.DateEnd = DateTime.UtcNow;
                // The running estimate of Total is replaced by the final CurrentTotal().
                sync.Total = sync.CurrentTotal();
                sync.Status = EDirectoryUpdateStatus.Success;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // The error can happen before the progress object was loaded, so a fresh one
                // carries the error to Completed.
                if (sync == null)
                {
                    sync = new CSyncResult();
                }
                sync.ErrorMessage = ex.Message;
                sync.DateEnd = DateTime.UtcNow;
                sync.Status = EDirectoryUpdateStatus.Error;
            }
            Completed(sync);
        }
        /// <summary>
        /// Returns false only when the directory fields carry this specific directory guid and
        /// readCount has reached limit. Otherwise it returns true.
        /// </summary>
        private bool NeedToUpdateTotal(int readCount, int limit)
        {
            // With the limit of 100 from RunSync, indexes 0 to 99 pass and the loop breaks when i
            // reaches 100. A null anywhere in the Fields chain counts as no match, so those
            // directories are never limited.
            return this._directory.Fields == null || this._directory.Fields.DirectoryInfos == null || this._directory.Fields.DirectoryInfos.DirectoryGuid == null || this._directory.Fields.DirectoryInfos.DirectoryGuid.ToLower() != "8a68f81b-2956-451a-b475-347d08e026d5" || (this._directory.Fields.DirectoryInfos.DirectoryGuid.ToLower() == "8a68f81b-2956-451a-b475-347d08e026d5" && readCount < limit);
        }
        /// <summary>
        /// Picks the object that holds this run's progress and counters; the global and user runs
        /// store it in different places.
        /// </summary>
        private CSyncResult LoadSyncResultAndAssignCollaborationInfos()
        {
            CSyncResult sync;
            if (String.IsNullOrWhiteSpace(this._guidOwner))
            {
                CLogger.Info("CContactSync.Do Importing Global Contacts");
                sync = _directory.LastSync;
                // The previous Total is captured before it is overwritten, to serve as a fallback.
                var total = _directory.LastSync.Total;
                sync.Total = CContext.Database.Queryable<CContact>().Count(c => c.DirectoryInfos != null && c.DirectoryInfos.DirectoryGuid == this._directory.Guid);
                if (sync.Total == 0)
                {
                    // Estimates Total when the directory has no stored contacts. With a previous
                    // total of 1800 it stays 1800; with 0 it becomes 2500.
                    sync.Total = total == 0 ? 2500 : total;
                }
            }
            else
            {
                CLogger.Info("CContactSync.Do Importing User Contacts:" + _guidOwner);
                // Without collaboration infos, the user run records into a standalone result that
                // only reaches Completed and the notification.
                sync = new CSyncResult();

                RaldaNo.EServerType si = ToServerType(_directory.ServerType);
                CollaborationInfos = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(c => c.UserGuid == this._guidOwner && c.DirectoryGuid == this.Directory.Guid);
                if (CollaborationInfos != null)
                {
                    // A fresh LastSync starting as successful becomes the progress object, so
                    // progress is written onto these infos.
                    CollaborationInfos.LastSync = new CSyncResult() { Successful = true, AuthenticationError = false, ErrorMessage = null };
                    sync = CollaborationInfos.LastSync;
                }

                sync.Reset();
            }

            return sync;
        }
        /// <summary>
        /// The collaboration server type of a directory server type: the name of the value that
        /// EServerType also has (EDirectoryServerType gives a value several names, and GetName may
        /// answer any of them); the upper-case spelling first.
        /// </summary>
        private static EServerType ToServerType(EDirectoryServerType serverType)
        {
            string name = Enum.GetNames(typeof(EDirectoryServerType))
                .Where(n => (EDirectoryServerType)Enum.Parse(typeof(EDirectoryServerType), n) == serverType && Enum.IsDefined(typeof(EServerType), n))
                .OrderBy(n => n == n.ToUpperInvariant() ? 0 : 1)
                .FirstOrDefault();
            // With no shared name, the directory value's own text is parsed, and Enum.Parse throws
            // ArgumentException if EServerType has no such name.
            return (EServerType)Enum.Parse(typeof(EServerType), name ?? serverType.ToString());
        }
        /// <summary>
        /// Stores the final result and raises End; an exception here is logged and stops End from
        /// being raised.
        /// </summary>
        private void Completed(CSyncResult sync)
        {
            try
            {
                if (string.IsNullOrEmpty(OwnerGuid))
                {
                    // The directory is reloaded rather than using the in-memory copy. If it no
                    // longer exists, the next line throws and the catch logs it.
                    var dir = CContext.Database.Queryable<CDirectory>().Where(d => d.Guid == _directory.Guid).FirstOrDefault();
                    dir.LastSync = sync;
                    var saveResult = CContext.Controllers.Admin.SaveDirectory(dir);
                    if (saveResult != null && saveResult.Ok)
                    {
                        // After a successful save, later reads of Directory return the saved copy.
                        this._directory = saveResult.Result;
                    }
                }
                else
                {
                    //Do not update _directory.LastSync because this directory is not loaded in front address book, only in user address book

                    CLogger.Info("CContactSync.Do Sending Notification because Globa Directory Completed: " + this._directory.Name);
                    CNotification notif = new CNotification();
                    notif.ActionType = RaldaNo.EActionType.CONTACT_SYNC_END;
                    notif.OwnerGuid = this.OwnerGuid;
                    notif.ToGuid = this.OwnerGuid;
                    // The summary starts with the final status name, such as Success or Error.
                    notif.Summary = sync.Status.ToString() + " Directory " + this._directory.Name;
                    notif.CreatedAt = sync.DateEnd;
                    CContext.Controllers.Notifications.SendNotification(notif, true);

                    CLogger.Info("CContactSync.Do Completed Global Directory: " + this._directory.Name);

                    if (this.CollaborationInfos != null)
                    {
                        RaldaNo.EServerType si = ToServerType(_directory.ServerType);
                        if (this.CollaborationInfos == null)
                        {
                            CollaborationInfos = new CCollaborationInfos() { UserGuid = this._guidOwner, ServerType = si };
                        }
                        this.CollaborationInfos.LastSync.Successful = this.CollaborationInfos.LastSync.Successful ?? true;
                        if (this.CollaborationInfos.LastSync.Successful == true)
                        {
                            this.CollaborationInfos.LastSync.AuthenticationError = false;
                            this.CollaborationInfos.LastSync.ErrorMessage = null;
                        }
                        // The run's result replaces the infos' LastSync before saving; this
                        // happens only when infos were found during the run.
                        this.CollaborationInfos.LastSync = sync;

                        CContext.Database.Save(this.CollaborationInfos);
                    }
                }
                CLogger.Info("CContactSync.Do Completed Directory: " + this._directory.Name);
                if (End != null)
                {
                    End.Invoke(this);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
