/*
 * Reads calendar-based presence from an Exchange server over WebDAV: Connect loads the server
 * settings, OpenDatabase builds one PresenceEntry per mailbox to query, and GetPresences queries
 * each entry and merges the results per contact. The calls must come in that order, because
 * Connect creates the executors list and sets _url, and both later steps rely on them. For each
 * mailbox, the appointments overlapping the current time are fetched and converted to
 * CPresenceInfo. When several apply, they are reduced to one by a busy-status weight, with the
 * shortest duration breaking ties. Errors are logged and swallowed, so a failing mailbox simply
 * yields no entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using PresenceModels;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace EvlaNex
{
    /// <summary>
    /// Implements IPresencesReader on top of CPresenceReaderBase, which supplies
    /// _collaborationServer, collaborationKey, filename and GetAuthorizedUsers used throughout.
    /// </summary>
    public class CPresenceReaderExchange : CPresenceReaderBase, IPresencesReader
    {
        /// <summary>
        /// Lowercased server URL template; ConstructRequestUri either substitutes a placeholder
        /// into it or appends a mailbox name to it.
        /// </summary>
        string _url;
        string _username;
        string _password;
        string _domain;
        /// <summary>
        /// Liste des boites mail à interroger pour chaque utilisateur
        /// </summary>
        List<PresenceEntry> executors;

        /// <summary>
        /// Connexion et ouverture du serveur Exchange
        /// </summary>
        public void Connect()
        {
            CLogger.InfoLog(filename, string.Empty);
            // The URL is lowercased, so placeholders in the configuration are matched whatever
            // case they are typed in; "%username%" and "%email%"
            // checks use lowercase.
            _url = _collaborationServer.ServerName.ToLower();
            _username = _collaborationServer.Login;
            // Read later by CreateResource; when it is blank, credentials are built without a
            // domain.
            _domain = _collaborationServer.MsDomain;
            // The stored server password is encrypted and is turned back into clear text with the
            // shared collaborationKey.
            _password = CHelps.Uncrypt(_collaborationServer.Password, collaborationKey);
            // Recreated on each Connect, so entries from a previous OpenDatabase are dropped until
            // OpenDatabase runs again.
            executors = new List<PresenceEntry>();
        }

        /// <summary>
        /// Ouvrir les bases de données
        /// </summary>
        public void OpenDatabase()
        {
            try
            {
                CLogger.InfoLog(filename, string.Empty);
                //On récupère les utilisateurs autorisés
                var users = GetAuthorizedUsers();
                // Each user has its own try/catch, so an exception for one user is logged and the
                // loop moves on to the next.
                foreach (var u in users)
                {
                    try
                    {
                        //On récupère les infos de l'utilisateur
                        var infos = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(o => o.UserGuid == u.Guid && o.ServerType == _collaborationServer.ServerType);
                        // No stored credentials: one entry is built for every email of the user,
                        // all using the server's own login, so a user with two emails yields two
                        // entries for the same contact.
                        if (infos == null)
                        {
                            foreach (var item in u.Emails)
                            {
                                var password = CHelps.Uncrypt(_collaborationServer.Password, collaborationKey);
                                // The mailbox URI, not the raw email, is what gets stored as the
                                // entry's email and later appears in the log lines.
                                string mailbox = ConstructRequestUri(u, item.Value);
                                var res = CreateResource(mailbox, _collaborationServer.Login, password);

                                var exec = new PresenceEntry();
                                exec.SetResource(res);
                                exec.SetUsername(_collaborationServer.Login);
                                exec.OwnerGuid = u.Guid;
                                exec.SetEmail(mailbox);
                                exec.SetContact(u);
                                executors.Add(exec);
                            }
                        }
                        //Si on a une synchronisation et que la dernière est réussie
                        else if (infos.LastSync.Successful == true)
                        {
                            // Stored credentials with a successful last sync give a single entry
                            // using the user's own username and password; if the last sync was not
                            // successful, the user gets no entry at all.
                            var password = CHelps.Uncrypt(infos.Password, collaborationKey);
                            string mailbox = ConstructRequestUri(u, infos.Email);
                            var res = CreateResource(mailbox, infos.Username, password);
                            var exec = new PresenceEntry();
                            exec.SetResource(res);
                            exec.SetUsername(infos.Username);
                            exec.OwnerGuid = u.Guid;
                            exec.SetEmail(mailbox);
                            exec.SetContact(u);
                            executors.Add(exec);
                        }
                    }
                    catch (Exception ex) { CLogger.ErrorLog(filename, ex); }
                }

            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }

        }

        /// <summary>
        /// Récupération des informations de présence
        /// </summary>        
        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            CLogger.InfoLog(filename, string.Empty);
            var result = new Dictionary<CContact, CPresenceInfo>();
            try
            {
                // Entries are queried one after another; an entry whose query fails returns null
                // and is skipped, because that exception is caught inside
                // ExchangeGetPresenceInformationEx.
                foreach (var exec in executors)
                {
                    CPresenceInfo info = ExchangeGetPresenceInformationEx(exec);
                    if (info != null)
                    {
                        var owner = exec.GetContact();
                        // Several entries can share an owner (one per email), so their results are
                        // merged pairwise with the same ordering rule used for overlapping
                        // appointments.
                        if (result.ContainsKey(owner))
                        {
                            result[owner] = GetPresenceOrderedInformation(result[owner], info);
                        }
                        else
                        {
                            result.Add(owner, info);
                        }
                    }
                }
            }
            catch (Exception ex)            
            {
                CLogger.ErrorLog(filename, ex);
            }
            return result;
        }

        /// <summary>
        /// Récupération des informations de présence
        /// </summary>
        private CPresenceInfo ExchangeGetPresenceInformationEx(PresenceEntry exec)
        {
            try
            {
                CLogger.InfoLog(filename, "Recuperation presence pour " + exec.GetEmail());
                // If CreateResource returned null because the username was blank, this dereference
                // throws; the catch below logs it and the entry yields null.
                Independentsoft.Webdav.Exchange.Mailbox mailbox = exec.GetResource().Mailbox;

                // CreateProperties is called again for SearchResult below; both calls must list
                // the same properties in the same order, because records are later read by index.
                Independentsoft.Webdav.Exchange.Sql.Select select = new Independentsoft.Webdav.Exchange.Sql.Select(CreateProperties());

                Independentsoft.Webdav.Exchange.Sql.From from = new Independentsoft.Webdav.Exchange.Sql.From(mailbox.Calendar);

                Independentsoft.Webdav.Exchange.Sql.Where where = new Independentsoft.Webdav.Exchange.Sql.Where();
                where.Add(new Independentsoft.Webdav.Exchange.Sql.Condition(Independentsoft.Webdav.Exchange.Properties.ItemProperty.ContentClass, Independentsoft.Webdav.Exchange.Sql.Operator.EqualTo, Independentsoft.Webdav.Exchange.ContentClassType.Appointment));
                where.Add(Independentsoft.Webdav.Exchange.Sql.LogicalOperator.And);
                where.Add(new Independentsoft.Webdav.Exchange.Sql.Condition(Independentsoft.Webdav.Exchange.Properties.AppointmentProperty.StartDate, Independentsoft.Webdav.Exchange.Sql.Operator.LessThanOrEqualTo, DateTime.Now));
                where.Add(Independentsoft.Webdav.Exchange.Sql.LogicalOperator.And);
                where.Add(new Independentsoft.Webdav.Exchange.Sql.Condition(Independentsoft.Webdav.Exchange.Properties.AppointmentProperty.EndDate, Independentsoft.Webdav.Exchange.Sql.Operator.GreaterThan, DateTime.Now));

                Independentsoft.Webdav.Exchange.Sql.SqlQuery query = new Independentsoft.Webdav.Exchange.Sql.SqlQuery(select, from, where);

                Independentsoft.Webdav.Exchange.SearchResult result = new Independentsoft.Webdav.Exchange.SearchResult(exec.GetResource().Search(query), CreateProperties());
                Independentsoft.Webdav.Exchange.SearchResultRecord[] searchResultRecords = result.Record;

                CPresenceInfo info = null;

                // With no current appointment, "Disponible" is reported only for contacts who
                // already have an LVL3 presence; otherwise the result stays null and the contact
                // is left out of GetPresences.
                if (searchResultRecords.Length==0)
                {
                    if(exec.GetContact().Presences.Count(u => u.Type == EPresenceType.LVL3) > 0)
                    {
                        info = new CPresenceInfo() { Status = "Disponible", Type = EPresenceType.LVL3 };
                    }
                }

                // This check is separate from the zero case above; one record is converted
                // directly, and several are reduced by GetPresenceCombinedInformation.
                if (searchResultRecords.Length == 1)
                {
                    info = GetPresenceInformation(searchResultRecords[0]);
                }
                else if (searchResultRecords.Length > 1)
                {
                    info = GetPresenceCombinedInformation(searchResultRecords);
                }                

                if (info != null)
                {
                    // For private appointments the summary and status are masked with "***" in the
                    // log, while the busy status is still written.
                    CLogger.InfoLog(filename, "Info presence pour " + exec.GetUsername() + ", " + info.StatusBusy + ", " + (info.IsPrivate ? "***" : info.Summary + ", " + info.Status));
                }
                else
                {
                    CLogger.InfoLog(filename, "Pas d'info de presence pour " + exec.GetUsername() + " Compte non trouve");
                }

                return info;

            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex, exec.GetUsername());
            }
            return null;
        }

        /// <summary>
        /// Permet d'être sûr de l'endroit où est la boite mail même si son username n'est pas correcte
        /// </summary>
        string ConstructRequestUri(CContact contact, string email)
        {
            string returnString;
            // Both conditions test the same thing; a null or empty email falls through to the
            // plain URL plus the contact's username.
            if (email != null && !string.IsNullOrEmpty(email))
            {
                // "%username%" is checked first, so a template that contains both placeholders
                // only ever gets the username substituted.
                if (_url.Contains("%username%"))
                {
                    returnString = _url.Replace("%username%", contact.UserInfos.Username);
                }
                else if (_url.Contains("%email%"))
                {
                    returnString = _url.Replace("%email%", email);
                }
                else
                {
                    // if the UPN in the default-URL contains an indepent UPN suffix we need to strip it and replace it
                    int atIndex = email.LastIndexOf('@');
                    string usernameModified = email;
                    if (atIndex > 0)
                    {
                        usernameModified = email.Substring(0, atIndex);
                    }
                    returnString = _url + usernameModified;
                }
            }
            else
            {
                returnString = _url + contact.UserInfos.Username;
            }
            return returnString;
        }

        /// <summary>
        /// Déconnecte le calendrier
        /// </summary>
        public void Disconnect()
        {

        }

        /// <summary>
        /// Créer la ressource
        /// </summary>        
        Independentsoft.Webdav.Exchange.Resource CreateResource(string url, string username, string password)
        {
            try
            {
                // A blank username yields a null resource rather than an anonymous session.
                if (!string.IsNullOrWhiteSpace(username))
                {
                    NetworkCredential credential;

                    if (string.IsNullOrWhiteSpace(_domain))
                    {
                        credential = new NetworkCredential(username, password);
                    }
                    else
                    {
                        credential = new NetworkCredential(username, password, _domain);
                    }
                    // UserMailbox is set to the URI from ConstructRequestUri, so searches through
                    // this resource target that mailbox.
                    Independentsoft.Webdav.Exchange.WebdavSession session = new Independentsoft.Webdav.Exchange.WebdavSession(credential) { UserMailbox = url };
                    Independentsoft.Webdav.Exchange.Resource resource = new Independentsoft.Webdav.Exchange.Resource(session);
                    return resource;
                }
                return null;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
                return null;
            }
        }

        /// <summary>
        /// Comprendre les informations de présence
        /// </summary>
        private CPresenceInfo GetPresenceInformation(Independentsoft.Webdav.Exchange.SearchResultRecord searchResultRecord)
        {
            CPresenceInfo presenceInformation = new CPresenceInfo();

            // Values are read by position; the indexes match the order fixed in CreateProperties
            // (1 start, 2 end, 3 subject, 5 busy status, 7 private, 9 hidden, 10 sensitivity).
            Independentsoft.Webdav.Exchange.Property[] properties = searchResultRecord.Property;

            presenceInformation.Type = EPresenceType.LVL3;

            // The appointment counts as private when any of hidden, sensitivity or private holds a
            // value other than "0".
            if (properties[9].Value != "0" || properties[10].Value != "0" || properties[7].Value != "0")
            {
                presenceInformation.IsPrivate = true;
            }

            presenceInformation.Status = string.Empty;

            presenceInformation.Summary = properties[3].Value;

            // DateTime.Parse throws on an unreadable date; the exception reaches the catch in
            // ExchangeGetPresenceInformationEx and the entry yields null.
            presenceInformation.Start = DateTime.Parse(properties[1].Value);

            presenceInformation.End = DateTime.Parse(properties[2].Value);

            // Exchange may return the busy status as a name or as a number; both forms map to the
            // same ECalendarState name, for example "busy" and "2" both become "Busy".
            switch (properties[5].Value.ToLower())
            {
                case "free":
                case "0":
                    presenceInformation.StatusBusy = ECalendarState.Free.ToString();
                    break;
                case "tentative":
                case "1":
                    presenceInformation.StatusBusy = ECalendarState.Tentative.ToString();
                    break;
                case "busy":
                case "2":
                    presenceInformation.StatusBusy = ECalendarState.Busy.ToString();
                    break;
                case "oof":
                case "3":
                    presenceInformation.StatusBusy = ECalendarState.Oof.ToString();
                    break;
                default:
                    // An unrecognised value is kept raw, and GetWeight then weighs it 0, the same
                    // as Free.
                    presenceInformation.StatusBusy = properties[5].Value;
                    break;
            }

            return presenceInformation;
        }

        /// <summary>
        /// Comprendre les informations de présence
        /// </summary>
        private CPresenceInfo GetPresenceCombinedInformation(Independentsoft.Webdav.Exchange.SearchResultRecord[] searchResultRecordList)
        {
            CPresenceInfo presenceInformation = null;
            // Folds the records left to right, keeping whichever CPresenceInfo wins each pairwise
            // comparison.
            foreach (Independentsoft.Webdav.Exchange.SearchResultRecord searchResultRecord in searchResultRecordList)
            {
                CPresenceInfo presenceInformation2 = GetPresenceInformation(searchResultRecord);
                if (presenceInformation == null)
                {
                    presenceInformation = presenceInformation2;
                }
                else
                {
                    presenceInformation = GetPresenceOrderedInformation(presenceInformation, presenceInformation2);
                }
            }
            return presenceInformation;
        }
        
        /// <summary>
        /// Comprendre les informations de présence en ordonnant
        /// </summary>
        private CPresenceInfo GetPresenceOrderedInformation(CPresenceInfo presenceInformationA, CPresenceInfo presenceInformationB)
        {
            CPresenceInfo presenceInformationReturn = null;
            int weightA = GetWeight(presenceInformationA);
            int weightB = GetWeight(presenceInformationB);

            // Equal weights are decided by duration, and the shorter appointment wins; example:
            // two Busy entries of 60 and 30 minutes give the 30-minute one, and at equal length A
            // is kept.
            if (weightA == weightB)
            {
                TimeSpan timeA = presenceInformationA.End - presenceInformationA.Start;
                TimeSpan timeB = presenceInformationB.End - presenceInformationB.Start;

                if (timeA.TotalSeconds <= timeB.TotalSeconds)
                {
                    presenceInformationReturn = presenceInformationA;
                }
                else
                {
                    presenceInformationReturn = presenceInformationB;
                }
            }
            else if (weightA > weightB)
            {
                presenceInformationReturn = presenceInformationA;
            }
            else
            {
                presenceInformationReturn = presenceInformationB;
            }
            return presenceInformationReturn;
        }

        /// <summary>
        /// Récupérer le poids des présences
        /// </summary>
        private int GetWeight(CPresenceInfo presenceInformationA)
        {
            int weight = 0;
            // Compares against ECalendarState names as produced by GetPresenceInformation; an
            // unknown or null StatusBusy weighs 0 and ties with Free.
            switch (presenceInformationA.StatusBusy)
            {
                case "Free":
                    weight = 0;
                    break;
                case "Tentative":
                    weight = 1;
                    break;
                case "Busy":
                    weight = 2;
                    break;
                case "Oof":
                    weight = 3;
                    break;
                default:
                    break;
            }
            return weight;
        }

        /// <summary>
        /// Créer les propriétés
        /// </summary>
        private Independentsoft.Webdav.Exchange.PropertyName[] CreateProperties()
        {
            // The trailing index comments are the positions that GetPresenceInformation relies on;
            // inserting or reordering entries shifts every read there.
            Independentsoft.Webdav.Exchange.PropertyName[] propertyNames = new[]
            {
                 Independentsoft.Webdav.Exchange.Properties.ItemProperty.ContentClass,  //0
                 Independentsoft.Webdav.Exchange.Properties.AppointmentProperty.StartDate, //1
                 Independentsoft.Webdav.Exchange.Properties.AppointmentProperty.EndDate, //2
                 Independentsoft.Webdav.Exchange.Properties.ItemProperty.Subject, //3
                 Independentsoft.Webdav.Exchange.Properties.ItemProperty.Body, //4
                 Independentsoft.Webdav.Exchange.Properties.AppointmentProperty.BusyStatus, //5
                 Independentsoft.Webdav.Exchange.Properties.ItemProperty.EntryID, //6     
                 Independentsoft.Webdav.Exchange.Properties.ItemProperty.IsPrivate, //7    
                 Independentsoft.Webdav.Exchange.Properties.AppointmentProperty.Priority, //8
                 Independentsoft.Webdav.Exchange.Properties.ItemProperty.IsHidden, //9
                 Independentsoft.Webdav.Exchange.Properties.ItemProperty.Sensitivity //10

            };
            return propertyNames;
        }

    }
}
