/*
 * Static helpers with no shared state. They download a URL into memory, map a server-relative path
 * onto a base URI, and probe URLs with HEAD requests, one sync and one async. They also choose
 * singular or plural resource keys, build a display name for a contact, write call and presence
 * objects to the log as single lines, and make a shallow copy of an object by reflection.
 */
using Telvirex.TWS.GenericClass;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

using RaldaNo;

namespace ZenvoTec.Tools
{
    public static class CTools
    {
        /// <summary>
        /// Reads the whole response body into a byte array before wrapping it, so the caller gets a
        /// MemoryStream positioned at zero that does not depend on the already disposed WebClient.
        /// </summary>
        public async static Task<Stream> GetStreamFromUrl(string url)
        {
            byte[] imageData = null;

            using (var wc = new System.Net.WebClient())
                imageData = await wc.DownloadDataTaskAsync(url);

            return new MemoryStream(imageData);
        }
        /// <summary>
        /// Build full path of URI from server base_url
        /// check for code [-ServerName-] and replace it with "localhost"
        /// </summary>
        /// <param name="tws_base_uri"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string BuildUri(string tws_base_uri, string path)
        {
            try
            {
                // An empty or whitespace path gives null without looking at the base URI.
                if (string.IsNullOrWhiteSpace(path))
                    return null;
                var uribuilder = new UriBuilder(path.Replace("[-ServerName-]", "localhost"));
                string bret = tws_base_uri + uribuilder.Path + uribuilder.Query;
                return bret.Trim();
            }
            catch (Exception exc)
            {
                TWS_Logger.CLogger.Error(exc);
                return null;
            }
        }
        public static bool UriExists(Uri url)
        {
            var result = false;
            var errorMsg = "";
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(url);
                // The synchronous probe gives up after 4000 ms.
                req.Timeout = 4000;
                req.UseDefaultCredentials = true;
                // The proxy is handed the same logged-on user credentials as the request, so an
                // authenticating proxy does not block the probe.
                req.Proxy.Credentials = req.Credentials;
                // HEAD fetches only the status and headers, not the body.
                req.Method = "HEAD";

                using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
                {
                    int statusCode = (int)response.StatusCode;
                    // Informational, success and redirect codes count as reachable. This is the
                    // only path that returns true.
                    if (statusCode >= 100 && statusCode < 400) //Good requests
                    {
                        TWS_Logger.CLogger.Info($"Url {url} is valid");
                        return true;
                    }
                    else if (statusCode >= 500 && statusCode <= 510) //Server Errors
                    {
                        errorMsg = $"Internal error.";
                    }
                }
            }
            catch (WebException wex)
            {
                //We can get the status when checking websites that are down or ones that do not exist.
                if (wex.Status != WebExceptionStatus.ProtocolError)
                {
                    errorMsg = string.Format("Unhandled status [{0}] returned. Exception:{1}", wex.Status, wex.Message);
                }
            }
            catch (Exception ex)
            {
                errorMsg = string.Format("Could not test url. Excetpion: {1}", url.AbsoluteUri, ex.Message);
            }
            // Every path that does not return true logs the URL as invalid and returns false.
            if (!result) TWS_Logger.CLogger.Error(errorMsg + "\r\nUrl is not valid: {0}", url.AbsoluteUri);
            return false;
        }

        /// <summary>
        /// Unlike UriExists, this sets no timeout and counts only an exact 200 OK as existing. Any
        /// exception gives false, including the WebException that HttpWebRequest raises for 4xx and
        /// 5xx answers.
        /// </summary>
        public static async Task<bool> UriExistsAsync(Uri url)
        {
            try
            {
                bool result = false;
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.UseDefaultCredentials = true;
                req.Proxy.Credentials = req.Credentials;
                req.Method = "HEAD";

                using (HttpWebResponse response = (HttpWebResponse)await req.GetResponseAsync())
                {
                    result = (response.StatusCode == HttpStatusCode.OK);
                }
                return result;
            }
            catch
            {
                /* Any exception result in false. */
                return false;
            }
        }

        /// <summary>
        /// Only values strictly above 1 use the plural key text + "s". Both 0 and 1 give the key
        /// "Minute", while 1.5 and 2 give "Minutes".
        /// </summary>
        public static string GetSingularOrPlurial(double numericValue, string text)
        {
            if (numericValue > 1) return TWS_Localizing.LangHelper.GetString(text + "s");
            return TWS_Localizing.LangHelper.GetString(text);
        }
        /// <summary>
        /// Tries sources in a fixed order: voicemail and bot markers first, then the joined names,
        /// then username, then number, then company, then the localized "Unknown" when
        /// displayUnknown is set. If none apply, the result is empty. With firstname "Ann",
        /// lastname "Doe", number "204" and addNumber true, the result is "Ann Doe - 204".
        /// </summary>
        public static string DisplayContactName(string lastname, string firstname, string company = "", string number = "", bool isLastNameFirst = false, bool displayUnknown = false, bool addNumber = false, string username = null)
        {
            //voicemail
            var bret = string.Empty;
            // The markers match with first and last name in either order. The mail bot also maps
            // to the localized voicemail text.
            if (
                    (string.IsNullOrWhiteSpace(firstname) && lastname == "[Voicemail]")
                    ||
                    (string.IsNullOrWhiteSpace(lastname) && firstname == "[Voicemail]")
                )
                bret = TWS_Localizing.LangHelper.GetString("VoiceMail");
            else if ((firstname == "TWS-MAL" && lastname == "[BOT]") || (lastname == "TWS-MAL" && firstname == "[BOT]")) bret = TWS_Localizing.LangHelper.GetString("VoiceMail");
            else if ((firstname == "TWS-RUL" && lastname == "[BOT]") || (lastname == "TWS-RUL" && firstname == "[BOT]")) bret = "TWS Rules";
            else if ((firstname == "TWS-MSR" && lastname == "[BOT]") || (lastname == "TWS-MSR" && firstname == "[BOT]")) bret = "TWS Media";
            else if ((firstname == "TWS-VIS" && lastname == "[BOT]") || (lastname == "TWS-VIS" && firstname == "[BOT]")) bret = "TWS Video";

            //other names
            if (string.IsNullOrEmpty(bret))
            {
                // Null or empty parts concatenate as empty, and Trim drops the leftover space, so
                // firstname "Ann" with no last name gives "Ann".
                if (isLastNameFirst)
                    bret = lastname + " " + firstname;
                else
                    bret = firstname + " " + lastname;
                bret = bret.Trim();
            }
            // check if contains something
            if (string.IsNullOrWhiteSpace(bret) && !string.IsNullOrWhiteSpace(username))
            {
                bret = username;
            }
            // number
            if (!string.IsNullOrWhiteSpace(number))
            {
                // With addNumber the number is always appended, joined by " - " only when a name
                // already exists. Without it, the number is used only when no name or username was
                // found.
                if (addNumber)
                {
                    if (!string.IsNullOrWhiteSpace(bret))
                    {
                        bret += " - ";
                    }
                    bret += number;
                }
                else
                {
                    // try to add the number
                    if (string.IsNullOrWhiteSpace(bret))
                    {
                        bret = number;
                    }
                }
            }
            // The company is used only when name, username and number all gave nothing.
            if (string.IsNullOrWhiteSpace(bret) && !string.IsNullOrEmpty(company)) bret = company;
            if (string.IsNullOrWhiteSpace(bret) && displayUnknown) bret = TWS_Localizing.LangHelper.GetString("Unknown");
            return bret.Trim();
        }
        /// <summary>
        /// return a easy string from CCo object
        /// </summary>
        /// <param name="cco"></param>
        /// <returns></returns>
        public static string GetLogOfCCo(CGenericCCo cco)
        {
            string bret = "";
            if (cco != null)
            {
                int conn = 1;
                // Joining an empty first element yields "cco: - | - id - state - type".
                bret = "cco:" + string.Join(" - ", new string[] { bret, "|", cco?.m_ccoId, cco.m_ccoState.ToString(), cco.m_ccoType.ToString() });
                // Each non-null connection appends a "!"-separated block. The conn counter
                // advances only for non-null entries, so numbering runs 1, 2, … without gaps.
                foreach (CGenericConnection connection in cco.m_Connections)
                {
                    if (connection != null)
                    {
                        bret = string.Join(" - "
                            , bret
                            , "!"
                            , "conn" + (conn++) + ":"
                            , connection.m_connectionId
                            , connection.m_currentState.ToString()
                            , "dir:" + connection.m_connectionDirection.ToString()
                            , "dev:" + connection.m_deviceNumber
                            , "usrid:" + connection.m_userGuid
                            , "corr.:" + (connection.m_Users != null && connection.m_Users.Any() && connection.m_Users[0] != null ? connection.m_Users[0].m_publicUserNumber : "")
                            , "callid:" + connection.m_callLogId
                            , connection.m_timeStart.ToLongTimeString() + ":" + connection.m_timeStart.Millisecond.ToString("000")
                            , connection.m_timeStart1.ToLongTimeString() + ":" + connection.m_timeStart1.Millisecond.ToString("000")
                            , connection.m_timeEnd.ToLongTimeString() + ":" + connection.m_timeEnd.Millisecond.ToString("000")
                            );
                    }
                }
            }
            return bret;
        }
        public static void LogPresence(string note, string guidContact, CGenericPresence pres)
        {
            // A missing presence still gets a debug line, so the lookup for that contact is
            // visible in the log.
            if (pres == null)
            {
                TWS_Logger.CLogger.Debug(note + ": guidContact=" + guidContact + " / presence=null");
                return;
            }
            else
            {
                TWS_Logger.CLogger.Debug(note + ": guidContact=" + guidContact + "/" + pres.ContactGuid
                    + " / type=" + pres.PresenceType.ToString()
                    + " / statusBusy=" + pres.StatusBusy
                    + " / status=" + pres.Status
                    + " / Summary=" + pres.Summary
                    + " / UserPresenceGuid=" + pres.UserPresenceGuid
                    + " / Start=" + pres.TimeStart.ToLocalTime().ToString()
                    + " / End=" + pres.TimeEnd.ToLocalTime().ToString()
                    + " / IsPrivate=" + pres.IsPrivate.ToString()
                    + " / Updated=" + pres.Updated
                );
            }
        }

        /// <summary>
        /// A new TDest whose public properties and fields of TSrc are copied from source (a shallow
        /// copy; members TDest cannot write are left as they are).
        /// </summary>
        public static TDest CopyObject<TDest, TSrc>(TSrc source) where TDest : new()
        {
            TDest result = new TDest();
            if (source == null) return result;

            // Properties pair up by exact, case-sensitive name. Indexers and targets that cannot
            // be written are skipped, and the types must be assignable, so an int source is not
            // copied into a long target.
            foreach (System.Reflection.PropertyInfo property in typeof(TSrc).GetProperties())
            {
                System.Reflection.PropertyInfo target = typeof(TDest).GetProperty(property.Name);
                if (property.CanRead && property.GetIndexParameters().Length == 0 && target != null && target.CanWrite && target.PropertyType.IsAssignableFrom(property.PropertyType))
                {
                    target.SetValue(result, property.GetValue(source));
                }
            }

            // Public fields follow the same name and type rule. Readonly targets are skipped.
            foreach (System.Reflection.FieldInfo field in typeof(TSrc).GetFields())
            {
                System.Reflection.FieldInfo target = typeof(TDest).GetField(field.Name);
                if (target != null && !target.IsInitOnly && target.FieldType.IsAssignableFrom(field.FieldType))
                {
                    target.SetValue(result, field.GetValue(source));
                }
            }

            return result;
        }
    }
}
