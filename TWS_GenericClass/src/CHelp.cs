/*
 * Decides whether a connection's caller or user is red-listed. It first checks the flag on the
 * connection's first user entry. Only if that is not set does it look up contacts by the device
 * number within the connection's domain and user, and report whether any of their phones is
 * flagged and matches. Each contact hit and the final result are logged.
 */
using System;
using System.Linq;
using DorsaLix;
using TWS_Context;
using TWS_Logger;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.GenericClass
{
    public class CHelp
    {
        public static bool IsCallerorUserInRedList(CGenericConnection conn)
        {
            var isInRedList = false;
            if (conn != null)
            {
                if (conn.m_Users != null && conn.m_Users.Length > 0 && conn.m_Users[0] != null)
                {
                    // Only the first user entry is consulted; a null or empty user array leaves
                    // the flag false.
                    isInRedList = conn.m_Users[0].m_IsRedList;
                }

                if (isInRedList == false)
                {
                    // Passing onlyUsers false lets non-user contacts match as well.
                    var contacts = CContext.Controllers.Contacts.GetByPhoneNumber(conn.m_deviceNumber, conn.m_domainGuid, onlyUsers: false, guidUser: conn.m_userGuid);
                    if (contacts != null) isInRedList = contacts.Any(c =>
                    {
                        var foundInRedList = false;
                        if (c.Phones != null)
                        {
                            foreach (var phone in c.Phones)
                            {
                                // Plus signs are trimmed from both ends, so a stored "+4912"
                                // matches device number "4912"; any other formatting difference
                                // fails the match.
                                if (phone.RedList == "1" && phone.RawValue.Trim('+') == conn.m_deviceNumber)
                                {
                                    foundInRedList = phone.RedList == "1";
                                    if (foundInRedList)
                                    {
                                        CLogger.Info("Number {0} for user {1} {2} {3} is in the Redlist", conn.m_deviceNumber, conn.m_userGuid, string.IsNullOrEmpty(c.Firstname) ? "" : c.Firstname, string.IsNullOrEmpty(c.Lastname) ? "" : c.Lastname);
                                        // Stops scanning this contact's phones, and Any then stops
                                        // at the first contact that returns true.
                                        break;
                                    }
                                }
                            }
                        }
                        return foundInRedList;
                    });
                }
            }

            // Also runs for a null connection, logging and returning false.
            CLogger.Info("CHelp.IsCallerOrUserInRedlist: {0}", isInRedList);
            return isInRedList;
        }
    }
}
