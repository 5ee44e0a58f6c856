/*
 * Builds a presence entry per authorized contact by fetching that contact's calendar as JSON over
 * HTTP for the window from today to tomorrow and keeping the appointment that covers the current
 * moment. GetPresences drives the loop. getCredential picks the credentials for each request, and
 * getCurrentStatus_REST downloads and parses the appointments. Times are converted with
 * getDateTimeUTC, and getFakeCondition may move a single-day appointment onto today. When several
 * appointments cover now, getMostBusyPresence and getPweight keep one of them. All reads share the
 * inherited _collaborationServer settings and collaborationKey; Connect and OpenDatabase only log,
 * and Disconnect does nothing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Runtime.InteropServices;

using RaldaNo;
using TWS_Context;
using TWS_Interfaces;
using DorsaLix;
using Telvirex.TWS.GenericClass;
using TWS_Logger;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TZ4Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO.Compression;
using CertificatePolicies;

namespace EvlaNex
{
    /// <summary>
    /// filename, _collaborationServer, collaborationKey and GetAuthorizedUsers are not declared
    /// here and come from CPresenceReaderBase.
    /// </summary>
    public class CPresenceReaderZimbra : CPresenceReaderBase, IPresencesReader
    {
        #region Public methods (6)

        public void Connect()
        {
            CLogger.InfoLog(filename, "");
            // Server certificates are checked by the default validation of ServicePointManager.
        }

        public void OpenDatabase()
        {
            CLogger.InfoLog(filename, "");
        }

        /// <summary>
        /// Retourne un dictionnaire regroupant les informations de présence par contact
        /// </summary>
        /// <returns>Informations de présence par contact</returns>
        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            // Contacts that are skipped or whose reads fail get no entry at all. If the same
            // contact were enumerated twice, Add would throw; the per-contact catch logs that and
            // the loop continues.
            Dictionary<CContact, CPresenceInfo> _presences = new Dictionary<CContact, CPresenceInfo>();

            string decryptedPassword = CHelps.Uncrypt(_collaborationServer.Password, collaborationKey);
            foreach (CContact _contact in GetAuthorizedUsers())
            {
                CLogger.InfoLog(filename, "recuperation des infos");
                CLogger.InfoLog(filename, "Utilisateur " + _contact.UserInfos.Username);

                try
                {
                    CLogger.InfoLog(filename, "Récupération des informations SOAP de {0} pour {1}", _contact.UserInfos.Username);

                    // Credentials are resolved per contact, so one contact's collaboration account
                    // never serves another contact's request.
                    NetworkCredential _credentials = getCredential(_contact.Guid);
         

                    // The contact is skipped only when both the user name and the password are
                    // blank.
                    if (string.IsNullOrWhiteSpace(_credentials.UserName) && string.IsNullOrWhiteSpace(_credentials.Password))
                    {
                        CLogger.InfoLog(filename, "skip presence => User does not have an email server configured.");
                        continue;
                    }

                    // The first attempt uses the contact's first email address as the mailbox
                    // segment of the calendar URL.
                    CPresenceInfo _info = getCurrentStatus_REST(_collaborationServer.ServerName, _contact.Emails[0].Value, _credentials, _contact.Guid);

                    //try again with generic domain as login
                    if (_info == null && _contact.Emails != null && _contact.Emails.Count > 0)
                    {
                        CLogger.InfoLog(filename, "skip presence => User cannot be read with {0} , try generic domain: {1}", _contact.UserInfos.Username, _contact.Emails[0].Value);
                        String _generic_domain = _contact.Emails[0].Value.Split('@')[0];
                        CLogger.InfoLog(filename, "Try with generic_domain: {0}", _generic_domain);
                        _info = getCurrentStatus_REST(_collaborationServer.ServerName, _generic_domain, _credentials, _contact.Guid);
                        if (_info != null)
                        {
                            _presences.Add(_contact, _info);
                        }
                    }
                    else  //result OK
                    {
                        _presences.Add(_contact, _info);
                    }

                }
                catch (Exception ex)
                {
                    // An exception for one contact is logged and does not stop the remaining
                    // contacts.
                    CLogger.ErrorLog(filename, ex);
                }
            }

            return _presences;
        }

        public void Disconnect()
        {
        }

        /// <summary>
        /// Convert Zimbra date format string  
        /// to UTC Date Time 
        /// using timezone standard name
        /// /// </summary>
        /// <returns>Date UTC</returns>
        public DateTime getDateTimeUTC(String input, string stdname)
        {
            input = input.Trim().Replace("\"", "");
            stdname = stdname.Trim().Replace("\"", "");
            int year = Convert.ToInt32(input.Substring(0, 4));
            int month = Convert.ToInt32(input.Substring(4, 2));
            int day = Convert.ToInt32(input.Substring(6, 2));

            int hour = Convert.ToInt32(input.Substring(9, 2));
            int min = Convert.ToInt32(input.Substring(11, 2));
            int sec = Convert.ToInt32(input.Substring(13, 2));

            // stdname is looked up as an Olson zone name. The parsed wall-clock time is treated as
            // local to that zone and converted to UTC by the zone's rules.
            OlsonTimeZone mytimeZone = TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName(stdname);
            DateTime localDateTime = new DateTime(year, month, day, hour, min, sec);
            return mytimeZone.ToUniversalTime(localDateTime);
        }

        /// <summary>
        /// Retourne des informations de validation de connexion
        /// </summary>
        /// <param name="userguid">GUID de l'utilisateur</param>
        /// <returns>Informations de connexion</returns>
        public NetworkCredential getCredential(String userguid)
        {
            NetworkCredential credentials = new NetworkCredential();
            credentials.UserName = _collaborationServer.Login;
            credentials.Password = CHelps.Uncrypt(_collaborationServer.Password, collaborationKey);

            try
            {
                CCollaborationInfos _collabInfo = CContext.Controllers.Contacts.GetCollaborationInfo(userguid, EServerType.ZIMBRA);
                if (_collabInfo != null)
                {
                    credentials.UserName = _collabInfo.Username;
                    credentials.Password = CHelps.Uncrypt(_collabInfo.Password, collaborationKey);
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }

            return credentials;
        }

        #endregion Public methods
        #region Private methods (4)

        /// <summary>
        /// Ranks StatusBusy as ONLINE 0, OOF 1, BUSY 2 and OUT 3. Any other value, including null,
        /// also gets 0, the same as ONLINE.
        /// </summary>
        private int getPweight(CPresenceInfo _presence)
        {
            int _pweight = 0;
            string _state = _presence.StatusBusy;
            switch (_state)
            {
                case RaldaNo.SERVICES.CONTACTS.cPRESENCE_ONLINE:
                    _pweight = 0;
                    break;
                case RaldaNo.SERVICES.CONTACTS.cPRESENCE_OOF:
                    _pweight = 1;
                    break;
                case RaldaNo.SERVICES.CONTACTS.cPRESENCE_BUSY:
                    _pweight = 2;
                    break;
                case RaldaNo.SERVICES.CONTACTS.cPRESENCE_OUT:
                    _pweight = 3;
                    break;
            }

            return _pweight;
        }

        /// <summary>
        /// The higher weight wins. On equal weights the shorter appointment wins, and an exact tie
        /// keeps _presence1, which the caller passes as the presence already held. Example: two
        /// BUSY entries lasting 60 and 30 minutes yield the 30-minute one.
        /// </summary>
        private CPresenceInfo getMostBusyPresence(CPresenceInfo _presence1, CPresenceInfo _presence2)
        {
            CPresenceInfo _return = null;
            int _p1weight = getPweight(_presence1);
            int _p2weight = getPweight(_presence2);

            if (_p1weight == _p2weight)
            {
                //both status are the same, check the shortest one for the most busy one.
                TimeSpan _duration1 = _presence1.End - _presence1.Start;
                TimeSpan _duration2 = _presence2.End - _presence2.Start;
                if (_duration1.TotalSeconds <= _duration2.TotalSeconds)
                {
                    //choose _presence1
                    _return = _presence1;
                }
                else
                {
                    //choose _presence2
                    _return = _presence2;
                }
            }
            else
            {
                if (_p1weight > _p2weight)
                {
                    _return = _presence1;
                }
                else
                {
                    _return = _presence2;
                }
            }

            return _return;
        }

        /// <summary>
        /// Récupère les événements actuels qui concernent les informations de présence pour un utilisateur
        /// </summary>
        /// <param name="exchangeServiceUrl">URL du service</param>
        /// <param name="email">Email de l'utilisateur</param>
        /// <param name="credentials">Information de connexion</param>
        /// <returns>Informations de présence</returns>
        private CPresenceInfo getCurrentStatus_REST(string exchangeServiceUrl, string email, NetworkCredential credentials, String contactGuid)
        {
            CPresenceInfo _return = null;
            CPresenceInfo _currentPresence = null;
            try
            {
                // The window runs from the server's local today to tomorrow, and date parts are
                // not zero-padded, so month 3 is written "3", not "03".
                DateTime d1 = DateTime.Now;
                String yearS = d1.Year.ToString();
                String monthS = d1.Month.ToString();
                String dayS = d1.Day.ToString();

                DateTime d2 = d1.AddDays(1);
                String yearD = d2.Year.ToString();
                String monthD = d2.Month.ToString();
                String dayD = d2.Day.ToString();
                string url = exchangeServiceUrl + "/home/" + email + "/calendar?fmt=json&start=" + yearS + "/" + monthS + "/" + dayS + "&end=" + yearD + "/" + monthD + "/" + dayD;
             
                CLogger.InfoLog(filename, "Calendar URL " + url);

                WebRequest _request = WebRequest.Create(url);
                // PreAuthenticate with Credentials lets the client send authentication with the
                // request instead of waiting for a challenge.
                _request.PreAuthenticate = true;
                _request.Credentials = credentials;

                CLogger.InfoLog(filename, "Request:  " + _request.ToString());
                
                // GetResponse throws WebException for HTTP error statuses, which the outer catch
                // turns into a null result.
                using (StreamReader _streamReader = new StreamReader(((HttpWebResponse)_request.GetResponse()).GetResponseStream()))
                {
                    string _soapResult = _streamReader.ReadToEnd();
                    CLogger.InfoLog(filename, "_soapResult recu:  " + _soapResult);

                    // Every "$" in the body, in keys and values alike, becomes "_", so the lookups
                    // below use names such as "_appointment".
                    JObject jsobject = JObject.Parse(_soapResult.Replace("$", "_"));
                    // A response without "_appointment" leaves _currentPresence null, and the
                    // method returns the generic presence.
                    if (jsobject["_appointment"] != null)
                    {
                        JArray _appointmentsJsonArray = (JArray)jsobject.SelectToken("_appointment");
                        CLogger.InfoLog(filename, "Number of appointment received " + _appointmentsJsonArray.Count.ToString());

                        //We must parse all the presence dictionnary and choose the currentPresence
                        for (int i = 0; i < _appointmentsJsonArray.Count; i++)
                        {
                            try
                            {
                                // Each appointment starts with a fresh object that is marked
                                // private unless its component name is exactly "Reserved".
                                _return = new CPresenceInfo();
                                _return.Status = string.Empty;
                                _return.IsPrivate = true;

                                if (jsobject["_appointment"][i]["_inst"][0]["_comp"][0]["_name"].ToString().Replace("\"", "") == "Reserved")
                                    _return.IsPrivate = false;

                                _return.Summary = jsobject["_appointment"][i]["_inst"][0]["_comp"][0]["_summary"].ToString().Replace("\"", "");

                                // Only the first instance and first component of each appointment
                                // are read. A missing key along these paths throws inside the
                                // inner try, so only that appointment is skipped.
                                DateTime _dateTime_start = getDateTimeUTC(jsobject["_appointment"][i]["_inst"][0]["_comp"][0]["_s"][0]["id"].ToString(), jsobject["_appointment"][i]["_inst"][0]["_tz"][0]["_stdname"].ToString());
                                DateTime _dateTime_end   = getDateTimeUTC(jsobject["_appointment"][i]["_inst"][0]["_comp"][0]["_e"][0]["id"].ToString(), jsobject["_appointment"][i]["_inst"][0]["_tz"][0]["_stdname"].ToString());
                                
                                // The parameter is read again for every appointment, inside the
                                // loop.
                                string _parameter = CContext.Controllers.Parameters.GetParameterValueByDomain(_collaborationServer.DomainGuid, CTwsApplicationsGuids.SRV, TWS_Guids.LocalPresence.FORCE_PRESENCE_BACK_HOME, string.Empty);
                                // When getFakeCondition holds, the start and end keep their UTC
                                // time of day but take today's UTC date. Example: a single-day
                                // 09:00–10:00 entry on another day becomes 09:00–10:00 today and
                                // can then match the current moment.
                                if (getFakeCondition(_dateTime_start, _dateTime_end, _parameter))
                                {
                                    CLogger.InfoLog(filename, "Adaptation date start and end : " + _dateTime_start.ToString() + " to " + _dateTime_end.ToString());
                                    DateTime _today = DateTime.Now.ToUniversalTime();
                                    _dateTime_start = new DateTime(_today.Year, _today.Month, _today.Day, _dateTime_start.Hour, _dateTime_start.Minute, _dateTime_start.Second);
                                    _dateTime_end = new DateTime(_today.Year, _today.Month, _today.Day, _dateTime_end.Hour, _dateTime_end.Minute, _dateTime_end.Second);
                                    CLogger.InfoLog(filename, "Adaptation date start and end : " + _dateTime_start.ToString() + " to " + _dateTime_end.ToString());
                                }
                                else
                                {
                                    CLogger.InfoLog(filename, "Fake condition not respected date start and end : " + _dateTime_start.ToString() + " to " + _dateTime_end.ToString());
                                }

                                _return.Type = EPresenceType.Presence;
                                // Start and End are stored in server local time so they can be
                                // compared with the local now below.
                                _return.Start = _dateTime_start.ToLocalTime();
                                _return.End = _dateTime_end.ToLocalTime();

                                CLogger.InfoLog(filename, "Date de debut et de fin dans la presence = a   " + _return.Start.ToString() + " to " + _return.End.ToString());   // Zimbra use Time UTC                                                                                                                                                              
                                string _shistory = jsobject["_appointment"][i]["_inst"][0]["_comp"][0]["_f"].ToString().Replace("\"", "");
                                // The _f flag string is matched exactly, and any value not listed
                                // falls back to Busy.
                                switch (_shistory)
                                {
                                    case "bt--":
                                        _return.StatusBusy = ECalendarState.Busy.ToString();
                                        break;
                                    case "bt-5s8": //Out of office
                                        _return.StatusBusy = ECalendarState.OOF.ToString();
                                        break;
                                    case "bt-x2s8":
                                        _return.StatusBusy = ECalendarState.Out.ToString();
                                        break;
                                    case "bt2s2":
                                        _return.StatusBusy = ECalendarState.Online.ToString();
                                        break;
                                    default:
                                        _return.StatusBusy = ECalendarState.Busy.ToString();
                                        break;
                                }

                                DateTime _now = DateTime.Now.ToLocalTime();
                                // Both bounds are inclusive, so an appointment ending exactly now
                                // still counts as current.
                                if (_now.CompareTo(_return.Start) >= 0 && _now.CompareTo(_return.End) <= 0)
                                {
                                    if (_currentPresence == null)
                                    {
                                        _currentPresence = _return;
                                    }
                                    else if (_return != null)
                                    {
                                        // Overlapping current appointments are reduced pairwise,
                                        // so the result depends only on weights and durations,
                                        // plus the earlier-held entry on exact ties.
                                        _currentPresence = getMostBusyPresence(_currentPresence, _return);
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                CLogger.ErrorLog(filename, ex);
                            }
                        }
                    }
                }
            }
            catch (WebException wex)
            {
                // A connection failure is reported against the contact's ZIMBRA collaboration
                // record before null is returned. That null lets GetPresences retry with the local
                // part of the address.
                CCollaborationInfos connInfo = CContext.Controllers.Contacts.GetCollaborationInfo(contactGuid, EServerType.ZIMBRA);
                if (connInfo != null)
                {
                    CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(connInfo, wex);
                }
                CLogger.ErrorLog(filename, wex);
                return null;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
                return null;
            }

            // No current appointment or an empty calendar ends up here. The caller gets a generic
            // Online presence; a failed read gives null instead.
            if (_currentPresence == null)
            {
                CLogger.ErrorLog(filename, "No presence found for user. Returning generic Presence");
                _currentPresence = new CPresenceInfo
                {
                    Status = SERVICES.CONTACTS.cPRESENCE_ONLINE,
                    Type = EPresenceType.Presence
                };
            }

            return _currentPresence;
        }

        /// <summary>
        /// Reads the first character of _parameter as a digit. The value 6 turns the check off.
        /// Otherwise the result is true only when _start and _end fall on the same calendar date
        /// and that date differs from today's UTC date. Example: a start and end both on
        /// yesterday's date give true. A non-digit first character makes int.Parse throw; the error
        /// is logged and the result stays false. An empty parameter leaves _hash at -1, so the date
        /// check runs.
        /// </summary>
        private bool getFakeCondition(DateTime _start, DateTime _end,string _parameter="")
        {
            bool _is_fake = false;
            int _hash = -1;

            try
            {
                if (!string.IsNullOrEmpty(_parameter))
                {
                    string _first_digit = _parameter.Substring(0, 1);
                    if(!string.IsNullOrEmpty(_first_digit))
                    {
                        _hash = int.Parse(_first_digit);
                    }
                }

               
                if (_hash != 6)
                {
                    DateTime _today = DateTime.Now.ToUniversalTime();
                    DateTime _t = new DateTime(_today.Year, _today.Month, _today.Day);
                    DateTime _s = new DateTime(_start.Year, _start.Month, _start.Day);
                    DateTime _e = new DateTime(_end.Year, _end.Month, _end.Day);

                    if (_s == _e && _s != _t)
                    {
                        _is_fake = true;
                    }
                }
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }

            return _is_fake;
        }
        #endregion Private methods
    }
}
