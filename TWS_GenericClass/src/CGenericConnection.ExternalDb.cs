/*
 * Writes one call-history record as a single INSERT row into an external ODBC database, configured
 * per domain. The connect string, table name and two contact switches are read from the domain's
 * parameters. If no connect string is set, nothing happens. Otherwise the method builds a column
 * list and an ordered positional parameter list side by side, skipping any field that still holds
 * its "not set" marker. It then appends one "?" per parameter and runs the statement. Failures are
 * logged to the trace and to the event log rather than thrown, and the command and connection are
 * released in every case.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Caching;
using Newtonsoft.Json;

using RaldaNo;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using TWS_Context;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericConnection : INotifyPropertyChanged
    {
        #region Methods
        /// <summary>
        /// Static entry point that reads the record and the connection's device and connection
        /// identifiers. The caller gets no result and no exception, so a failed write is visible
        /// only in the logs.
        /// </summary>
        static public void saveToExternalDB(CGenericConnection genericConnection, CCallHistory ci)
        {
            // Serializes this save with any other code that locks the same record instance, so the
            // record's fields are read as a consistent set while the statement is built.
            lock (ci)
            {
                // Both texts are declared outside the try block so the catch handler can log
                // whatever was built before a failure. strCondition only ever holds column names
                // and "?" markers. strCondition_debug also holds the values inline, for logging
                // only, and is never executed.
                string strCondition = string.Empty;
                string strCondition_debug = string.Empty;

                // Both start as null so the finally block can tell whether they were ever created,
                // for example after the early return or a failure before Open.
                OdbcCommand command = null;

                OdbcConnection _externalConnection = null;

                try
                {
                    OdbcParameter param;

                    // Each setting is looked up for this connection's domain. Missing settings
                    // fall back to an empty string or false, which turns the feature or the extra
                    // contact columns off.
                    string connectString = CContext.Controllers.Parameters.GetValue<string>("ExternalDB_ConnectString", "", genericConnection.m_domainGuid);
                    string table = CContext.Controllers.Parameters.GetValue<string>("ExternalDB_TableID", "", genericConnection.m_domainGuid);
                    bool personalContactInfo = CContext.Controllers.Parameters.GetValue<bool>("ExternalDB_Info_Personal_Contact", false, genericConnection.m_domainGuid);
                    bool addressbookContactInfo = CContext.Controllers.Parameters.GetValue<bool>("ExternalDB_Info_Addressbook_Contact", false, genericConnection.m_domainGuid);
                    // A blank or whitespace-only table name falls back to "call_history". Any
                    // other name is used exactly as configured, including surrounding spaces.
                    table = (string.IsNullOrEmpty(table.Trim())) ? "call_history" : table;

                    // An empty or whitespace connect string means the external database is not
                    // configured for this domain. The method then returns before any connection
                    // exists, and the finally block finds nothing to release.
                    if (!string.IsNullOrWhiteSpace(connectString))
                    {
                        _externalConnection = new OdbcConnection(connectString);
                    }
                    else
                    {
                        return;
                    }

                    ClTrace.WriteLine("CGenericConnection.saveToExternalDB() guid = '{0}'; cli = '{1}'; success='{2}'", ci.Guid, ci.UserGuid, ci.Success);

                    // Opening can fail on a bad connect string or an unreachable server. That
                    // exception lands in the catch below, with strCondition still empty.
                    _externalConnection.Open();

                    command = new OdbcCommand();
                    command.Connection = _externalConnection;

                    int count = 0;
                    // The table name is quoted with backticks, and any backtick inside it is
                    // doubled so it stays part of the identifier. Every column appended afterwards
                    // carries a trailing comma, which is trimmed once the list is complete.
                    strCondition = "INSERT INTO `" + table.Replace("`", "``") + "` (";
                    // The debug text leaves out the table name and lists values where the real
                    // statement lists column names.
                    strCondition_debug = "INSERT INTO (";
                    // Each block below follows the same pattern: append the column, append the
                    // value to the debug text, add a parameter and increment count. The ODBC
                    // provider binds "?" markers by position, not by parameter name. The order of
                    // the Add calls must therefore match the order of the column names exactly,
                    // and count must equal the number of parameters added.
                    if (ci.Guid != string.Empty)
                    {
                        strCondition += "`Guid`,";
                        strCondition_debug += "`" + ci.Guid + "`,";
                        param = new OdbcParameter("Guid", OdbcType.Char);
                        param.Value = ci.Guid;
                        command.Parameters.Add(param);
                        count++;
                    }
                    // This check and the next one compare against string.Empty only, so a
                    // whitespace-only identifier is still written. Later string fields use
                    // IsNullOrWhiteSpace instead.
                    if (genericConnection.m_deviceNumber != string.Empty)
                    {
                        strCondition += "`DeviceID`,";
                        strCondition_debug += "`" + genericConnection.m_deviceNumber + "`,";
                        param = new OdbcParameter("DeviceID", OdbcType.Char);
                        param.Value = genericConnection.m_deviceNumber;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (genericConnection.m_connectionId != string.Empty)
                    {
                        strCondition += "`ConnectionID`,";
                        strCondition_debug += "`" + genericConnection.m_connectionId + "`,";
                        param = new OdbcParameter("ConnectionID", OdbcType.Char);
                        param.Value = genericConnection.m_connectionId;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrEmpty(genericConnection.connectionRoot))
                    {
                        strCondition += "`ConnectionRoot`,";
                        strCondition_debug += "`" + genericConnection.connectionRoot + "`,";
                        param = new OdbcParameter("ConnectionRoot", OdbcType.Char);
                        param.Value = genericConnection.connectionRoot;
                        command.Parameters.Add(param);
                        count++;
                    }

                    // int.MaxValue marks an integer field as not set. Any other value, including 0
                    // or a negative number, is written. For example, Success = 0 adds a Success
                    // column with value 0, while Success = int.MaxValue leaves the column out of
                    // the INSERT entirely.
                    if (ci.Success != int.MaxValue)
                    {
                        strCondition += "`Success`,";
                        strCondition_debug += "`" + ci.Success + "`,";
                        param = new OdbcParameter("Success", OdbcType.Int);
                        param.Value = ci.Success;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.IncomingCall != int.MaxValue)
                    {
                        strCondition += "`IncomingCall`,";
                        strCondition_debug += "`" + ci.IncomingCall + "`,";
                        param = new OdbcParameter("IncomingCall", OdbcType.Int);
                        param.Value = ci.IncomingCall;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.InternalCall != int.MaxValue)
                    {
                        strCondition += "`InternalCall`,";
                        strCondition_debug += "`" + ci.InternalCall + "`,";
                        param = new OdbcParameter("InternalCall", OdbcType.Int);
                        param.Value = ci.InternalCall;
                        command.Parameters.Add(param);
                        count++;
                    }
                    // DateTime.MaxValue marks a time as not set. The value goes through the
                    // connection's Truncate with a one-second span twice, once for the debug text
                    // and once for the parameter, so both show the same value.
                    if (ci.TimeStart != DateTime.MaxValue)
                    {
                        strCondition += "`TimeStart`,";
                        strCondition_debug += "`" + genericConnection.Truncate(ci.TimeStart, TimeSpan.FromSeconds(1)) + "`,";
                        param = new OdbcParameter("TimeStart", OdbcType.DateTime);
                        param.Value = genericConnection.Truncate(ci.TimeStart, TimeSpan.FromSeconds(1));
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.TimeStart1 != DateTime.MaxValue)
                    {
                        strCondition += "`TimeStart1`,";
                        strCondition_debug += "`" + genericConnection.Truncate(ci.TimeStart1, TimeSpan.FromSeconds(1)) + "`,";
                        param = new OdbcParameter("TimeStart1", OdbcType.DateTime);
                        param.Value = genericConnection.Truncate(ci.TimeStart1, TimeSpan.FromSeconds(1));
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.TimeEnd != DateTime.MaxValue)
                    {
                        strCondition += "`TimeEnd`,";
                        strCondition_debug += "`" + genericConnection.Truncate(ci.TimeEnd, TimeSpan.FromSeconds(1)) + "`,";
                        param = new OdbcParameter("TimeEnd", OdbcType.DateTime);
                        param.Value = genericConnection.Truncate(ci.TimeEnd, TimeSpan.FromSeconds(1));
                        command.Parameters.Add(param);
                        count++;
                    }
                    // The duration fields and the calendar fields that follow use the same
                    // int.MaxValue marker as the flags above.
                    if (ci.TimeTotal != int.MaxValue)
                    {
                        strCondition += "`TimeTotal`,";
                        strCondition_debug += "`" + ci.TimeTotal + "`,";
                        param = new OdbcParameter("TimeTotal", OdbcType.Int);
                        param.Value = ci.TimeTotal;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.TimeRinging != int.MaxValue)
                    {
                        strCondition += "`TimeRinging`,";
                        strCondition_debug += "`" + ci.TimeRinging + "`,";
                        param = new OdbcParameter("TimeRinging", OdbcType.Int);
                        param.Value = ci.TimeRinging;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.TimeSpeaking != int.MaxValue)
                    {
                        strCondition += "`TimeSpeaking`,";
                        strCondition_debug += "`" + ci.TimeSpeaking + "`,";
                        param = new OdbcParameter("TimeSpeaking", OdbcType.Int);
                        param.Value = ci.TimeSpeaking;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.CallYear != int.MaxValue)
                    {
                        strCondition += "`CallYear`,";
                        strCondition_debug += "`" + ci.CallYear + "`,";
                        param = new OdbcParameter("CallYear", OdbcType.Int);
                        param.Value = ci.CallYear;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.CallMonth != int.MaxValue)
                    {
                        strCondition += "`CallMonth`,";
                        strCondition_debug += "`" + ci.CallMonth + "`,";
                        param = new OdbcParameter("CallMonth", OdbcType.Int);
                        param.Value = ci.CallMonth;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.CallDay != int.MaxValue)
                    {
                        strCondition += "`CallDay`,";
                        strCondition_debug += "`" + ci.CallDay + "`,";
                        param = new OdbcParameter("CallDay", OdbcType.Int);
                        param.Value = ci.CallDay;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.CallDayOfMonth != int.MaxValue)
                    {
                        strCondition += "`CallDayOfMonth`,";
                        strCondition_debug += "`" + ci.CallDayOfMonth + "`,";
                        param = new OdbcParameter("CallDayOfMonth", OdbcType.Int);
                        param.Value = ci.CallDayOfMonth;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (ci.CallHour != int.MaxValue)
                    {
                        strCondition += "`CallHour`,";
                        strCondition_debug += "`" + ci.CallHour + "`,";
                        param = new OdbcParameter("CallHour", OdbcType.Int);
                        param.Value = ci.CallHour;
                        command.Parameters.Add(param);
                        count++;
                    }
                    // From here on, string fields are skipped when they are null, empty or
                    // whitespace-only.
                    if (!string.IsNullOrWhiteSpace(ci.UserGuid))
                    {
                        strCondition += "`UserGuid`,";
                        strCondition_debug += "`" + ci.UserGuid + "`,";
                        param = new OdbcParameter("UserGuid", OdbcType.Char);
                        param.Value = ci.UserGuid;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.ContactGuid))
                    {
                        strCondition += "`ContactGuid`,";
                        strCondition_debug += "`" + ci.ContactGuid + "`,";
                        param = new OdbcParameter("ContactGuid", OdbcType.Char);
                        param.Value = ci.ContactGuid;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.ContactLastName))
                    {
                        strCondition += "`ContactLastName`,";
                        strCondition_debug += "`" + ci.ContactLastName + "`,";
                        param = new OdbcParameter("ContactLastName", OdbcType.Char);
                        param.Value = ci.ContactLastName;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.ContactFirstName))
                    {
                        strCondition += "`ContactFirstName`,";
                        strCondition_debug += "`" + ci.ContactFirstName + "`,";
                        param = new OdbcParameter("ContactFirstName", OdbcType.Char);
                        param.Value = ci.ContactFirstName;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.ContactCompanyName))
                    {
                        strCondition += "`ContactCompanyName`,";
                        strCondition_debug += "`" + ci.ContactCompanyName + "`,";
                        param = new OdbcParameter("ContactCompanyName", OdbcType.Char);
                        param.Value = ci.ContactCompanyName;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.ContactPhoneNumber))
                    {
                        strCondition += "`ContactPhoneNumber`,";
                        strCondition_debug += "`" + ci.ContactPhoneNumber + "`,";
                        param = new OdbcParameter("ContactPhoneNumber", OdbcType.Char);
                        param.Value = ci.ContactPhoneNumber;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.AlertingDevice))
                    {
                        strCondition += "`AlertingDevice`,";
                        strCondition_debug += "`" + ci.AlertingDevice + "`,";
                        param = new OdbcParameter("AlertingDevice", OdbcType.Char);
                        param.Value = ci.AlertingDevice;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.CalledDevice))
                    {
                        strCondition += "`CalledDevice`,";
                        strCondition_debug += "`" + ci.CalledDevice + "`,";
                        param = new OdbcParameter("CalledDevice", OdbcType.Char);
                        param.Value = ci.CalledDevice;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.CallingDevice))
                    {
                        strCondition += "`CallingDevice`,";
                        strCondition_debug += "`" + ci.CallingDevice + "`,";
                        param = new OdbcParameter("CallingDevice", OdbcType.Char);
                        param.Value = ci.CallingDevice;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.AnsweringDevice))
                    {
                        strCondition += "`AnsweringDevice`,";
                        strCondition_debug += "`" + ci.AnsweringDevice + "`,";
                        param = new OdbcParameter("AnsweringDevice", OdbcType.Char);
                        param.Value = ci.AnsweringDevice;
                        command.Parameters.Add(param);
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.LastRedirectionDevice))
                    {
                        strCondition += "`LastRedirectionDevice`,";
                        strCondition_debug += "`" + ci.LastRedirectionDevice + "`,";
                        param = new OdbcParameter("LastRedirectionDevice", OdbcType.Char);
                        param.Value = ci.LastRedirectionDevice;
                        command.Parameters.Add(param);
                        count++;
                    }

                    // When enabled, custom fields of the first contact returned for this user and
                    // contact become extra columns. Each key, after ToUpperCaseFirst, is used as a
                    // column name, so the target table must have a column with that name. The key
                    // is backtick-quoted with backticks doubled, like the table name. Pairs with a
                    // blank key or a blank value are skipped.
                    if (personalContactInfo)
                    {
                        var infos = CContext.Controllers.Contacts.GetByPerson(ci.UserGuid, ci.ContactGuid);
                        // A null or empty lookup result leaves contact null, so no custom columns
                        // are added.
                        var contact = infos != null && infos.Length > 0 ? infos[0] : null;
                        if (contact != null && contact.Customs != null && contact.Customs.Count > 0)
                        {
                            foreach (var info in contact.Customs)
                            {
                                if (!string.IsNullOrWhiteSpace(info.Value) && !string.IsNullOrWhiteSpace(info.Key))
                                {
                                    var colname = ToUpperCaseFirst(info.Key);
                                    // The column name comes from contact data rather than code,
                                    // which is why it gets the same backtick escaping as the table
                                    // name.
                                    strCondition += "`" + colname.Replace("`", "``") + "`,";
                                    strCondition_debug += "`" + info.Value + "`,";
                                    param = new OdbcParameter(colname, OdbcType.Char);
                                    param.Value = info.Value;
                                    command.Parameters.Add(param);
                                    count++;
                                }
                            }
                        }
                    }

                    // When enabled, adds FirstName and LastName from the address-book contact
                    // whose Guid equals the call's UserGuid. It does not match on ContactGuid.
                    // Only the first match is used, and if no contact matches, nothing is added.
                    if (addressbookContactInfo)
                    {
                        // This query runs against the application's own database through CContext,
                        // not the external ODBC connection opened above.
                        var abContactInfo = CContext.Database.Queryable<CContact>().FirstOrDefault(p => p.Guid == ci.UserGuid);
                        if (abContactInfo != null)
                        {
                            if (!string.IsNullOrWhiteSpace(abContactInfo.Firstname))
                            {
                                strCondition += "`FirstName`,";
                                strCondition_debug += "`" + abContactInfo.Firstname + "`,";
                                param = new OdbcParameter("FirstName", OdbcType.Char);
                                param.Value = abContactInfo.Firstname;
                                command.Parameters.Add(param);
                                count++;
                            }
                            if (!string.IsNullOrWhiteSpace(abContactInfo.Lastname))
                            {
                                strCondition += "`LastName`,";
                                strCondition_debug += "`" + abContactInfo.Lastname + "`,";
                                param = new OdbcParameter("LastName", OdbcType.Char);
                                param.Value = abContactInfo.Lastname;
                                command.Parameters.Add(param);
                                count++;
                            }
                        }
                    }

                    // Removes the trailing comma after the last column name. This step assumes at
                    // least one column was appended, since count is zero only when every field
                    // above was skipped.
                    strCondition = strCondition.Substring(0, strCondition.Length - 1);
                    strCondition += ") VALUES (";

                    // Emits one "?" per added parameter, so the markers line up with the columns.
                    // For example, with Guid, DeviceID and Success set, count is 3 and the
                    // statement ends with "(`Guid`,`DeviceID`,`Success`) VALUES (?,?,?)".
                    for (int i = 0; i < count; i++)
                    {
                        strCondition += "?,";
                    }
                    // Removes the comma after the last "?" before closing the value list.
                    strCondition = strCondition.Substring(0, strCondition.Length - 1);
                    strCondition += ")";
                    // Closes the debug text the same way, so the logged form matches the shape of
                    // the real statement.
                    strCondition_debug = strCondition_debug.Substring(0, strCondition_debug.Length - 1); ;
                    strCondition_debug += ")"; ;

                    // The statement runs once with autocommit behaviour, without an explicit
                    // transaction. The affected-row count is ignored.
                    command.CommandText = strCondition;
                    command.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    // The exception is logged and swallowed, so callers continue as if the save
                    // succeeded. Both the trace and the Windows event log get the message, source
                    // and stack trace.
                    ClTrace.WriteLine("CGenericConnection.saveToExternalDB() Exception = '{0}' '{1}' '{2}'", e.Message, e.Source, e.StackTrace);
                    ClTraceEvt.WriteEvt("CGenericConnection.saveToExternalDB() Exception = '{0}' '{1}' '{2}'", EventLogEntryType.Error, e.Message, e.Source, e.StackTrace);
                    // Logs the statement as built so far together with its debug form. The debug
                    // form contains the actual values, such as contact names and phone numbers, in
                    // the event log.
                    ClTraceEvt.WriteEvt("CGenericConnection.saveToExternalDB() '{0}' '{1}'", EventLogEntryType.Error, strCondition, strCondition_debug);
                }
                finally
                {
                    // Runs on success, on failure and on the early return for a missing connect
                    // string. The command is disposed first, and then the connection is closed if
                    // it was created.
                    if (command != null)
                        command.Dispose();
                    if (_externalConnection != null)
                        _externalConnection.Close();
                }
            }
        }
        #endregion
    }
}
