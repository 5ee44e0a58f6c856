/*
 * Reads contacts from an extension DLL named in the directory settings, loading that DLL into a
 * separate AppDomain and calling it through a RemoteContactsProxy. Connect must run first to
 * create the domain and proxy and hand over the directory. OpenDatabase then gathers JSON text per
 * owner into keyJsonString. CountContacts and GetContacts parse each of those strings as a JArray.
 * GetContacts stores each element in currentObject, which the getFieldRawValue override reads
 * field values from, and Disconnect unloads the domain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using RemoteContactsLoader;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Runtime.Remoting;

namespace EvlaNex
{
    public class CContactsReaderGeneric : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Maps an owner key to JSON array text. The key is "-1" for the single private-directory
        /// entry, otherwise a user Guid; the field stays null until OpenDatabase runs.
        /// </summary>
        private Dictionary<string, string> keyJsonString;

        private System.AppDomain SelectAppDomain; //DOMAIN
        private RemoteContactsProxy IsolatedProxy; //ProxyObject
        /// <summary>
        /// Fields of the JSON element GetContacts is converting, shared with getFieldRawValue; it
        /// holds the matching element only while the enumerator is positioned on it.
        /// </summary>
        private Dictionary<string, object> currentObject; //currentContact
        private List<JArray> alContacts;

        public void Connect()
        {
            string filepath = getFileName();
            // Kept in fields so Disconnect can unload this domain later; each Connect call creates
            // a new domain and proxy.
            SelectAppDomain = System.AppDomain.CreateDomain("DomainSelect");
            IsolatedProxy = (RemoteContactsProxy)SelectAppDomain.CreateInstanceAndUnwrap(typeof(RemoteContactsProxy).Assembly.FullName, typeof(RemoteContactsProxy).FullName);
            // The assembly has to be loaded before ForwardSetDirectory, because the proxy looks up
            // the implementing class in it.
            IsolatedProxy.LoadAssembly(filepath);
            IsolatedProxy.ForwardSetDirectory(_directory);
        }

        private string getFileName()
        {
            string[] cls = { _directory.Filter, _directory.Host, _directory.Domain, _directory.ConnectionString, _directory.Database };
            string filePath = null;
            foreach (string cl in cls)
            {
                if (!string.IsNullOrWhiteSpace(cl) && cl.ToLower().StartsWith("file://") && cl.ToLower().EndsWith(".dll"))
                {
                    filePath = cl.Substring("file://".Length);
                    break;
                }
            }
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new Exception("File path to dll isn't defined!");
            }
            string path = System.IO.Path.Combine(CContext.ConfigPath, "Extensions", filePath);
            if (!File.Exists(path))
            {
                throw new Exception($"{path} can't exists in system!");
            }
            return path;
        }

        public void OpenDatabase()
        {
            this.keyJsonString = new Dictionary<string, string>();
            // A private directory gets one owner-less connection under "-1"; a public one gets one
            // connection per authorized user.
            if (_directory.Type == EDirectoryType.Private)
            {
                string json = this.IsolatedProxy.GetPublicConnection();
                this.keyJsonString.Add("-1", json);
            }
            else if (_directory.Type == EDirectoryType.Public)
            {
                CContact[] authControllerContacts = null;
                var usernames = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(_directory.Guid, EGuidType.User);
                if (usernames != null && usernames.Length > 0)
                {
                    // This query is not filtered by the authorized Guids; the loop below keeps
                    // only contacts whose Guid is in usernames.
                    authControllerContacts = CContext.Database
                        .Queryable<CContact>()
                        .Where(item =>
                            item.IsUser &&
                            item.Emails != null &&
                            item.DomainGuid == _directory.DomainGuid)
                        .Select(user => new CContact
                        {
                            Guid = user.Guid,
                            Emails = user.Emails,
                            UserInfos = user.UserInfos,
                        })
                        .ToArray();
                }
                // Stays null when no user is authorized, which leaves the dictionary empty.
                if (authControllerContacts != null)
                {
                    foreach (CContact user in authControllerContacts)
                    {
                        if (usernames.Any(u => u == user.Guid))
                        {
                            // A failure for one user, including Add throwing on a Guid already
                            // present, is logged and skipped so the remaining users still load.
                            try
                            {
                                string username = user.UserInfos.Username;
                                string emailvalue = null; ;
                                if (user.Emails != null && user.Emails.Count > 0)
                                {
                                    emailvalue = user.Emails[0].Value;
                                }
                                string json = IsolatedProxy.GetPrivateConnection(user.Guid, username, emailvalue);
                                this.keyJsonString.Add(user.Guid, json);
                            }
                            catch (Exception ex)
                            {
                                CLogger.Error(ex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds up the element counts of every non-blank JSON array, e.g. arrays of 3 and 0
        /// elements give 3; throws when the total is 0, which includes an empty dictionary.
        /// </summary>
        public override int? CountContacts()
        {
            int ret = 0;

            foreach (KeyValuePair<string, string> element in keyJsonString)
            {
                if (!string.IsNullOrWhiteSpace(element.Value))
                {
                    var objJSON = (JArray)JsonConvert.DeserializeObject(element.Value);
                    ret += objJSON.Count;
                }
            }

            if (ret == 0)
            {
                throw new Exception("No contacts are in this direcotry!");
            }

            return ret;
        }

        /// <summary>
        /// Yields lazily, so the proxy calls made in OpenDatabase are not repeated here; only the
        /// stored JSON is parsed.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            foreach (KeyValuePair<string, string> element in keyJsonString)
            {
                if (!string.IsNullOrWhiteSpace(element.Value))
                {
                    var objJSON = (JArray)JsonConvert.DeserializeObject(element.Value);
                    foreach (var obj in objJSON)
                    {
                        JObject curObj = (JObject)obj;
                        // Must be set before getCurrentContact so that field lookups read this
                        // element.
                        this.currentObject = curObj.ToObject<Dictionary<string, object>>();
                        string ownerGuid = (element.Key != "-1" ? element.Key : null);
                        CContact current = getCurrentContact(ownerGuid);
                        // Contacts from the "-1" entry get an empty owner rather than null.
                        current.DirectoryInfos.OwnerGuid = (!string.IsNullOrEmpty(ownerGuid) ? ownerGuid : "");

                        yield return current;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the field's string form; null when there is no current element, the key is
        /// missing, or the value is null or a JArray (array fields are only written to the
        /// console).
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            string ret = null;
            if (currentObject != null && currentObject.ContainsKey(fieldName))
            {
                if (!(currentObject[fieldName] is JArray) && currentObject[fieldName] != null)
                {
                    ret = currentObject[fieldName].ToString();
                }
                else
                {
                    Console.WriteLine(fieldName);
                }
            }
            return ret;
        }

        public void Disconnect()
        {
            // After unloading, the proxy and the extension it loaded are gone, so calls through
            // IsolatedProxy need a new Connect.
            System.AppDomain.Unload(SelectAppDomain);
        }

        public override CDirectory Template
        {
            get
            {
                // Default template: priority 10, private type, and a new CContact as its fields.
                CDirectory dir = new CDirectory() { Priority = 10, Type = EDirectoryType.Private, Fields = new CContact() };

                return dir;
            }
        }
    }
}
