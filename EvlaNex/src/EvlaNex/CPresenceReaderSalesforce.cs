/*
 * Reads calendar events from Salesforce to report which authorized contacts are in an event right
 * now. Connect opens a shared client and sets _connectionOpen; GetPresences refuses to run without
 * that flag. For each contact, GetPresences picks one or more Salesforce accounts and queries
 * their events. GetPresenceInfo turns the first event spanning the current time into a
 * CPresenceInfo. Errors are logged and swallowed, so callers get a possibly empty or partial
 * dictionary instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Linq.Expressions;

using TWS_Context;
using DorsaLix;
using RaldaNo;
using TWS_Logger;
using SELDAREX_SalesForce;

namespace EvlaNex
{
	public class CPresenceReaderSalesforce: CPresenceReaderBase, IPresencesReader
	{
		/// <summary>
		/// Set only after Connection succeeds. If Connect throws, it stays false and GetPresences
		/// returns an empty dictionary.
		/// </summary>
		private bool _connectionOpen = false;
		private CSalesForce _salesForceClient = null;
		
		public void Connect()
		{
			try
			{
                CLogger.InfoLog(filename, "Connect user/password.", new string[0]);
                _salesForceClient = new CSalesForce(filename);
                // The server URL is changed only when ServerName is not blank; otherwise the
                // client keeps its own default.
                if (!string.IsNullOrWhiteSpace(_collaborationServer.ServerName))
                {
                    _salesForceClient.ChangeServerURL(_collaborationServer.ServerName);
                }
                CLogger.InfoLog(filename, "ServerUrl : " + _collaborationServer.ServerName, new string[0]);
                string str = CHelps.Uncrypt(_collaborationServer.Password, this.collaborationKey);
                _salesForceClient.Connection(_collaborationServer.Login, str, _collaborationServer.MsDomain);
                CLogger.InfoLog(filename, "Connection ok.", new string[0]);
                _connectionOpen = true;
			}
			catch (Exception ex)
			{
				CLogger.ErrorLog(filename, ex);
			}
		}

		public void OpenDatabase()
		{
			return;
		}

		public Dictionary<CContact, CPresenceInfo> GetPresences()
		{
			CLogger.InfoLog(filename, "Calculate Presences...", new string[0]);
            Dictionary<CContact, CPresenceInfo> presences = new Dictionary<CContact, CPresenceInfo>();
			try
			{
				if (!this._connectionOpen)
				{
					throw new Exception("No connection");
				}
                // Presence data is looked up only for contacts that GetAuthorizedUsers returns.
                CContact[] authorizedUsers = base.GetAuthorizedUsers();
                CLogger.InfoLog(filename, authorizedUsers.Length + " user(s) to scan", new string[0]);
                
                foreach(CContact dbContact in authorizedUsers)
                {
                    // Built fresh for each contact and keyed by Salesforce account name. A contact
                    // with a collaboration record of server type 6 gets its own connected client,
                    // and its emails are skipped. Otherwise each distinct email maps to the shared
                    // client, and ContainsKey skips repeated addresses.
                    Dictionary<string, CSalesForce> dictionaryUserSalesForce = new Dictionary<string,CSalesForce>();
                    
                    // SalesForce Account by UserGuid
                    CCollaborationInfos collaborationUser = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(x =>
                    x.UserGuid == dbContact.Guid &&
                    (Int32)x.ServerType == 6);
                    if (collaborationUser != null)
                    {
                        CLogger.Info("Salesforce service account", new object[0]);
                        CSalesForce sfUser = new CSalesForce(filename);
                        string pwd = CHelps.Uncrypt(collaborationUser.Password, this.collaborationKey);
                        sfUser.Connection(collaborationUser.Username, pwd);
                        dictionaryUserSalesForce.Add(collaborationUser.Username, sfUser);
                    }
                    else
                    {
                        foreach (CContactInfo mail in dbContact.Emails)
                        {
                            if (!dictionaryUserSalesForce.ContainsKey(mail.Value))
                            {
                                // SalesForce account is equal to user mail
                                dictionaryUserSalesForce.Add(mail.Value, _salesForceClient);
                            }
                        }
                    }
                    
                    foreach(KeyValuePair<string, CSalesForce> sfConnection in dictionaryUserSalesForce)
                    {
                        CLogger.InfoLog(filename, "Presences via salesforce account: " + sfConnection.Key, new string[0]);
                        bool presence = false;
                        // The dictionary key is passed as the account whose calendar is read,
                        // together with the fields from GetCalendarFields.
                        DataTable dtEvents = sfConnection.Value.GetCalendars(this.GetCalendarFields(), sfConnection.Key);
                        if (dtEvents != null)
                        {
                            // Only the first row that GetPresenceInfo accepts is kept; the break
                            // stops scanning the rest of this account's events.
                            foreach (DataRow evtRow in dtEvents.Rows)
                            {
                                CPresenceInfo presInfo = this.GetPresenceInfo(evtRow, dbContact.Guid);
                                if (presInfo != null)
                                {
                                    presence = true;
                                    presences.Add(dbContact, presInfo);
                                    break;
                                }
                            }                         
                        }
                        
                        if (presence)
                        {
                            CLogger.InfoLog(filename, "User presence detected with salesforce account: " + sfConnection.Key, new string[0]);
                            // Once one account shows a current event, the remaining accounts of
                            // this contact are not queried.
                            break;
                        }
                        
                        CLogger.InfoLog(filename, "No presence detected with salesforce account: " + sfConnection.Key, new string[0]);
                    }
                    
                    // A contact with no current event but at least one stored Presence-type entry
                    // gets a placeholder entry with status Clear. Contacts with neither get no
                    // entry at all.
                    if (!presences.ContainsKey(dbContact))
                    {
                        // No presence found, quicker than ressearch db all infos
                        if (dbContact.Presences.Count(u => u.Type == EPresenceType.Presence) > 0)
                        {
                            presences.Add(dbContact, new CPresenceInfo { Status = "Clear", Type = EPresenceType.Presence });
                        }
                    }
                }
			}
            catch (Exception ex)
			{
				// One exception ends the loop for every remaining contact, and the dictionary is
				// returned with only the entries added so far.
				CLogger.ErrorLog(filename, ex);
			}
			return presences;
		}

        /// <summary>
        /// Returns a presence only when the event spans the current time, and null otherwise. Parse
        /// errors are logged and also give null.
        /// </summary>
        private CPresenceInfo GetPresenceInfo(DataRow dr, string dbPresenceContactGuid)
        {
            try
            {
                CPresenceInfo presence = new CPresenceInfo();
                presence.Type = EPresenceType.Presence;
                
                // Each column is read with "as string", so a missing or non-string value gives
                // null. DateTime.Parse then throws, and the catch below turns that into null.
                DateTime startTime = DateTime.Parse(dr["StartDateTime"] as string);
                DateTime endTime = DateTime.Parse(dr["EndDateTime"] as string);

                // An all-day event covers the local days from its start to its end, for example a
                // start of 14:30 on the 3rd ending on the 3rd gives the 3rd 00:00 to the 4th 00:00.
                if (bool.Parse(dr["IsAllDayEvent"] as string))
                {
                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0);
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 0, 0, 0).AddDays(1);
                }
                
                // Getting Presence Informations
                if (startTime < DateTime.Now && endTime > DateTime.Now)
                {
                    presence.IsPrivate = bool.Parse(dr["IsPrivate"] as string);
                    // For a private event, a fixed text replaces the subject, so the real subject
                    // is never copied.
                    presence.Summary = (presence.IsPrivate ? "Confidentiel" : dr["Subject"] as string);
                    presence.End = endTime;
                    presence.Start = startTime;
                    presence.StatusBusy = (dr["ShowAs"] as string);

                    // Matching is case-insensitive through ToUpper; for example "busy" becomes the
                    // enum name Busy. Unrecognised values stay as received. A null ShowAs makes
                    // ToUpper throw, and the event is dropped through the catch.
                    string stateVar = presence.StatusBusy.ToUpper();
                    switch (stateVar)
                    {
                        case "OUTOFOFFICE":
                            presence.StatusBusy = ECalendarState.OutOfOffice.ToString();
                            break;
                        case "FREE":
                            presence.StatusBusy = ECalendarState.Free.ToString();
                            break;
                        case "BUSY":
                            presence.StatusBusy = ECalendarState.Busy.ToString();
                            break;           
                    }

                    return presence;
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }

            return null;
        }

		/// <summary>
		/// Only logs; no client or connection state is changed.
		/// </summary>
		public void Disconnect()
		{
			CLogger.InfoLog(filename, "calling disconnect...", new string[0]);
			return;
		}

        /// <summary>
        /// The requested fields include every column that GetPresenceInfo reads: StartDateTime,
        /// EndDateTime, IsAllDayEvent, IsPrivate, Subject and ShowAs.
        /// </summary>
        private string[] GetCalendarFields()
        {
            List<string> eventFields = new List<string>()
            {
                "AccountId",
                "Id",
                "Subject",
                "StartDateTime",
                "EndDateTime",
                "Location",
                "ShowAs",
                "RecurrenceActivityId",
                "IsAllDayEvent",
                "IsPrivate"        
            };

            return eventFields.ToArray() as string[];
        }
	}
}
