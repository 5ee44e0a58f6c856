/*
 * Contact and directory operations for the contacts controller. They format contact display names,
 * list the directories a user is authorized for, and start directory syncs, either directly or
 * after importing contacts in batches that are buffered per user in _ODicCachedAuths. They report
 * sync state from the shared CContactsSync.Dsyncs collection and list or change contact pictures.
 * A picture change is saved to the database and then announced on a lazily created event socket.
 * Most methods catch exceptions, log them through CLogger, and return null or a CResult carrying
 * the error message.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using Telvirex.TWS.GenericClass;
using TWS_Interfaces;
using TWS_Logger;
using static TWS_Context.CContext;

#pragma warning disable CS8619
#pragma warning disable CS8600
#pragma warning disable CS8604
#pragma warning disable CS8602

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
    {
        /// <summary>
        /// Builds a display name from the contact's names, optionally followed by its company. A
        /// passed contact skips the database lookup, but an empty guidContact still returns an
        /// empty string. An unknown guid also gives an empty string. For example, with Lastname
        /// "Doe", Firstname "Jane", Company "Acme", format 1 and the parameter true, the result is
        /// "Doe Jane - Acme"; with a blank first name it is "Doe - Acme".
        /// </summary>
        public string ToString(string guidUser, string guidContact, int format=0, CContact contact=null)
        {
            // On previent le conflit entre les variables et les parametres de linq to dataase
            string guidContactLinq = guidContact;

            string s = String.Empty;
            if (!String.IsNullOrEmpty(guidContactLinq))
            {
                if (contact == null)
                {
                    contact = Database.Queryable<CContact>().FirstOrDefault (c=> c.Guid==guidContactLinq);
                }
                
				if(contact!=null)
				{
                    // This user parameter defaults to true and is read with the "*DEFAULT"
                    // fallback; when true, the last name is placed first.
                    bool pbAsFirstName = Controllers.Parameters.GetValue<bool>("PROPERTY_CREDENTIAL_EMAIL", true, guidUser, "*DEFAULT");

                    var firstPart = pbAsFirstName ? contact.Lastname : contact.Firstname;
                    var secondPart = pbAsFirstName ? contact.Firstname : contact.Lastname;
                    s = !String.IsNullOrWhiteSpace(firstPart) ? firstPart : String.Empty;

                    // Separators are added only when both sides are non-blank, so missing parts
                    // never leave stray spaces or dashes.
                    s += (!String.IsNullOrWhiteSpace(s) && !String.IsNullOrWhiteSpace(secondPart)) ? " " : String.Empty;
                    s += !String.IsNullOrWhiteSpace(secondPart) ? secondPart : String.Empty;
                    // Only format 1 appends the company; any other value returns the names alone.
                    switch (format)
					{
						case 1:
							s += (!String.IsNullOrWhiteSpace(s) && !String.IsNullOrWhiteSpace(contact.Company)) ? " - " : String.Empty;
							s += !String.IsNullOrWhiteSpace(contact.Company) ? contact.Company : String.Empty;
							break;
					}
				}
			}
            return s;
		}

        /// <summary>
        /// The reader factory only needs the server type, so a throwaway directory is built to
        /// obtain that type's Template. Returns null when no reader exists for the type or an error
        /// is logged.
        /// </summary>
        public CDirectory GetDiretoryTemplate(EDirectoryServerType serverType)
        {
            CDirectory directory = null;
            try
            {
                IContactsReader read = CContactsReaderBase.FromDirectory(new CDirectory
                {
                    ServerType = serverType
                });

                if (read != null)
                {
                    directory = read.Template;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return directory;
        }

        /// <summary>
        /// Returns only the directories whose Guid is among the user's authorized SYSTEM guids. It
        /// returns null on error, as opposed to an empty list when nothing is authorized.
        /// </summary>
        public List<CDirectory> GetDirectories(string guidUser)
        {
            try
            {
                // On previent le conflit entre les variables et les parametres de linq to dataase
                List<string> guidsLinq = Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.SYSTEM).ToList();

                return Database.Queryable<CDirectory>().Where (d => guidsLinq.Contains (d.Guid)).ToList();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Delegates to the directory's reader; the result is null when no reader is found or the
        /// call throws.
        /// </summary>
        public string GetPictureURL(CDirectory directory, byte[] data, string guidContact)
        {
            string url = "";
            try
            {
                url = CContactsReaderBase.FromDirectory(directory)?.GetPictureURL(data, guidContact);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                url = null;
            }
            return url;
        }

        /// <summary>
        /// Starts a sync with no supplied contacts and no owning user, so no import buffer is
        /// released when it ends.
        /// </summary>
        public CResult SyncDirectory(string guidDirectory)
        {
            return SyncDirectory(guidDirectory, null, null);
        }

        public CResult SyncDirectory(string guidDirectory, string guidUser)
        {
            return SyncDirectory(guidDirectory, null, guidUser);
        }

        /// <summary>
        /// The returned result only reports failures in looking up the directory or starting the
        /// sync. An unknown guid returns an empty result with no error, and the result does not
        /// wait for the sync to finish.
        /// </summary>
        public CResult SyncDirectory(string guidDirectory, List<Object> contacts, string guidUser)
        {
            CResult result = new CResult();
            try
            {
                // Recupere l'annuaire ad sync
                CDirectory directory = Database.Queryable<CDirectory>().Where (d => d.Guid == guidDirectory).FirstOrDefault();

                // Declenche la synchronisation (asynchrone)
                if (directory != null)
                {
                    CContactsSync contactSync = new CContactsSync(directory, guidUser, contacts);
                    // When the sync ends, only the buffer of guidUser is dropped, so an import
                    // still running for another user keeps the batches it has sent so far.
                    contactSync.End += x =>
                    {
                        if (guidUser != null) _ODicCachedAuths.Remove(guidUser);
                    };
                    contactSync.Start();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Accumulates contacts across calls and triggers the sync on the last one. For example,
        /// three calls of 100 contacts flagged (first), (none), (last) pass 300 contacts. A single
        /// call flagged both first and last clears, adds and syncs in one step.
        /// </summary>
        public CResult ImportContacts(string guidDirectory, string guidUser, List<Object> contacts, bool isFirstCall, bool isLastCall)
        {
            CResult result = new CResult();
            try
            {
                // Contacts from several calls are kept per user in _ODicCachedAuths until the last call.
                // A first call drops leftovers from an earlier import that never reached its last
                // call.
                if (!_ODicCachedAuths.ContainsKey(guidUser)) _ODicCachedAuths.Add(guidUser, new List<Object>());
                if (isFirstCall) _ODicCachedAuths[guidUser].Clear();
                _ODicCachedAuths[guidUser].AddRange(contacts);
                // The buffered list itself is handed to the sync, and the End handler set in
                // SyncDirectory then removes it from the dictionary.
                if (isLastCall) SyncDirectory(guidDirectory, _ODicCachedAuths[guidUser], guidUser);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Flattens the syncs of every Dsyncs entry into one array of results; returns null on
        /// error.
        /// </summary>
        public CSyncResult[] GetSyncsResults()
        {
            try
            {
                List<CSyncResult> results = new List<CSyncResult>();
                foreach (KeyValuePair<string, CSync> pairDSync in CContactsSync.Dsyncs)
                {
                    CSyncResult[] res = pairDSync.Value.Syncs.Select(s => s.ToSyncResult()).ToArray();
                    results.AddRange(res);
                }
                return results.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Keeps only syncs owned by the user whose directory matches the given server type, across
        /// all entries.
        /// </summary>
        public CSyncResult[] GetSyncsResultByUser(string guidUser, EDirectoryServerType serverType)
        {
            List<CSyncResult> results = new List<CSyncResult>();
            foreach (KeyValuePair<string, CSync> pairDSync in CContactsSync.Dsyncs)
            {
                // This method has no try/catch, so exceptions reach the caller.
                CSyncResult[] res = pairDSync.Value.Syncs.Where(s => s.OwnerGuid == guidUser && s.Directory.ServerType == serverType).Select(s => s.ToSyncResult()).ToArray();
                results.AddRange(res);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Returns the LastSync of the first sync owned by the user for that directory, stopping at
        /// the first match. When none matches, Result stays unset and no error message is given.
        /// </summary>
        public CResult<CSyncResult> GetSyncsResultByDirectory(string guidUser, string directoryGuid)
        {
            CResult<CSyncResult> result = new CResult<CSyncResult>();
            try
            {
                foreach (KeyValuePair<string, CSync> pairDSync in CContactsSync.Dsyncs)
                {
                    CContactsSync sync = pairDSync.Value.Syncs.FirstOrDefault(s => s.OwnerGuid == guidUser && s.Directory.Guid == directoryGuid);
                    if (sync != null)
                    {
                        result.Result = sync.CollaborationInfos.LastSync;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Dsyncs is indexed by the domain's company guid, and only syncs whose directory lists
        /// this domain are kept. If the domain is not found, FirstOrDefault yields null, reading
        /// CompanyGuid throws, and the method logs and returns null.
        /// </summary>
        public CSyncResult[] GetSyncsResultsByDomain(string guidDomain)
        {
            // On previent le conflit entre les variables et les parametres de linq to dataase
            string guidDomainLinq = guidDomain;

            try
            {
                var guidCompLinq = Database.Queryable<CDomain>().FirstOrDefault(d => d.Guid == guidDomainLinq).CompanyGuid;

                return CContactsSync.Dsyncs[guidCompLinq].Syncs.Where(n=>n.Directory.DomainInfos.DomainGuids.Contains(guidDomainLinq))
                                                               .Select(s => s.ToSyncResult()).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult SetDirectorySourceByType(byte[] data)
        {
            CResult result = new CResult();
            return result;
        }

        /// <summary>
        /// Lists the pictures of a person's contacts in directories the user is authorized for,
        /// naming each picture's directory from the cache.
        /// </summary>
        public CContactPicture[] GetPictures(string guidUser, string guidPerson)
        {
            // On previent le conflit entre les variables et les parametres de linq to dataase
            string guidUserLinq = guidUser;
            string guidPersonLinq = guidPerson;

            try
            {
                List<CContactPicture> result = new List<CContactPicture>();

                // On recherche les contacts(de la personne) accessibles par  l'utilisateur
                List<string> guids = Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUserLinq, EGuidType.SYSTEM).ToList();
                List<CContact> contacts = Database.Queryable<CContact>().Where(c => c.PersonGuid == guidPersonLinq && guids.Contains(c.DirectoryInfos.DirectoryGuid)).ToList();

                // On retire les contacts correspondant aux comptes SalesForce
                contacts.RemoveAll(c => c.Guid.StartsWith("SF_"));

                // The current picture comes from the non-user contact with a picture and the
                // lowest Priority value. For example, priorities 2 and 1 pick the priority 1
                // contact, and equal priorities keep query order because OrderBy is stable.
                string guidPicture = contacts.Where(c => !String.IsNullOrWhiteSpace(c.Picture) && !c.IsUser)
                                             .OrderBy(c => c.DirectoryInfos.Priority).Select(c => c.Guid).FirstOrDefault();

                foreach (CContact contact in contacts)
                {
                    if (String.IsNullOrWhiteSpace(contact.Picture) || contact.IsUser) continue;

                    // Recupere l'annuaire ad sync
                    var annuaire = Caches.Directory.Get(contact.DirectoryInfos.DirectoryGuid);

                    // Contacts whose directory is not in the cache are left out of the list.
                    if(annuaire != null) 
                    {
                        result.Add(new CContactPicture
                        {
                            Url = contact.Picture,
                            DirectoryName = annuaire.Name,
                            IsCurrent = guidPicture == contact.Guid,
                            IsCustom = contact.IsUser
                        });
                    }
                }
                return result.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Sets or clears a contact's picture. A non-blank Url wins over uploaded Data; with
        /// neither, the picture is cleared to null. Returns the saved value, or null when the
        /// contact is not found for the user or any step throws.
        /// </summary>
        public string SetPicture(string guidUser, string guidContact, CContactPicture picture)
        {
            // On previent le conflit entre les variables et les parametres de linq to dataase
            string guidContactLinq = guidContact;

            try
            {
                // On recherche les contacts(de la personne) accessibles par  l'utilisateur
                List<string> guids = Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.SYSTEM).ToList();
                // The contact must belong to a directory the user is authorized for, the same
                // filter used by GetPictures.
                CContact contact = Database.Queryable<CContact>().Where(c => c.Guid == guidContactLinq && guids.Contains(c.DirectoryInfos.DirectoryGuid)).FirstOrDefault();
                if(contact == null)
                {
                    CLogger.Error($"{guidContact} not found for user {guidUser}");
                    return null;
                }

                string url = null;
                if(picture?.Url != null && !String.IsNullOrWhiteSpace(picture?.Url))
                {
                    url = picture.Url;
                }
                else if(picture?.Data != null && !String.IsNullOrWhiteSpace(picture?.ImageFormat))
                {
                    // Uploaded data is stored as pictures/<contact guid>.<format> under DataPath,
                    // so a new upload overwrites the earlier file of the same format.
                    string pathdata = DataPath + Path.DirectorySeparatorChar + "pictures" + Path.DirectorySeparatorChar;
                    string name = guidContactLinq + "." + picture.ImageFormat;
                    string basePath = Path.GetFullPath(pathdata);
                    string filePath = Path.GetFullPath(pathdata + name);
                    // The full path must stay under the pictures folder and its file name must
                    // equal the built name. For example, format "png" gives "abc.png", while
                    // "../x" makes the file name "x" and throws, which is caught and returns null.
                    if (!filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) || Path.GetFileName(filePath) != name)
                    {
                        throw new ArgumentException($"Invalid image format {picture.ImageFormat}");
                    }
                    File.WriteAllBytes(filePath, picture.Data);
                    // The ticks query string makes each upload's URL differ even though the file
                    // name is reused.
                    url = DataURL + "pictures/" + name + "?" + DateTime.UtcNow.Ticks;
                }

                if(!String.IsNullOrWhiteSpace(contact.Picture) && String.IsNullOrWhiteSpace(url))
                {
                    CLogger.Info($"{guidUser} Traitements pictures");
                }
                contact.Picture = url;
                // ThrowIfError turns a failed save into an exception, so the change event is only
                // sent after a successful save.
                CResult<CContact> r = Database.Save(contact);
                r.ThrowIfError();
                // The event payload is "<contact guid>|<saved picture>" and is sent to the
                // internal event server.
                var dataMsgEvent = guidContactLinq + "|" + r.Result.Picture;
                CGenericMessageEvent msgPictureChange = new CGenericMessageEvent("CHANGE_CONTACT_PICTURE", "*DEFAULT", dataMsgEvent);
                CGenericEvent eventPictureChange = new CGenericEvent(String.Empty, "CONTACT_CHANGE", String.Empty, msgPictureChange);
                GetEventSocketClient().SendGenericEvent(eventPictureChange);
                return r.Result.Picture;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public string SetPicture(string guidUser, string guidContact, byte[] pictureData, string imageFormat)
        {
            return SetPicture(guidUser, guidContact, new CContactPicture { Data = pictureData, ImageFormat = imageFormat });
        }

        /// <summary>
        /// Created on first use and then reused through the socketClient field. It connects over
        /// loopback to the port registered under the InternalEvent name in Ports.
        /// </summary>
        private CGenericSocketClient GetEventSocketClient()
        {
            if (socketClient == null)
            {
                socketClient = new CGenericSocketClient("", null, false, true, ESocketServerType.EVENT, new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, Ports[EPortsName.InternalEvent.ToString()]), 0);
            }
            return socketClient;
        }

        /// <summary>
        /// Returns the first presence entry of the requested type. Result stays null when none
        /// matches, and the underlying error message is copied when the lookup fails or returns no
        /// array.
        /// </summary>
        public CResult<CPresenceInfo> GetContactActualPresenceByType(string guidContact, EPresenceType type)
        {
            CResult<CPresenceInfo> result = new CResult<CPresenceInfo>();
            CResult<CPresenceInfo[]> presecesInfos = GetContactActualPresence(guidContact);
            if (presecesInfos.Ok && presecesInfos.Result != null)
            {
                result.Result = presecesInfos.Result.Where(i => i.Type == type).FirstOrDefault();
            }
            else result.ErrorMessage = presecesInfos.ErrorMessage;
            return result;
        }
    }
}
