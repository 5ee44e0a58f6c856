/*
 * Reads contacts from a Dynamics Web API endpoint and returns them all as one JSON array string.
 * SetDirectory must be called first, because it stores the directory that every later step reads.
 * It also hooks assembly resolution so that missing DLLs load from an external folder.
 * ConnectPrivate and ConnectPublic both run connection. connection builds the API root with
 * makeUri, gets a bearer token from CGraphClient, and follows OData nextLink pages until none
 * remain, gathering each page's contacts. On any exception connection logs the message and returns
 * null.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RaldaNo;
using DorsaLix;
using TelveLia;
using TWS_Interfaces;
using TWS_Logger;

namespace ZalraTia
{
    public class CContactsReader_Dynamics2022 : IContactsReaderGeneric
    {
        private CDirectory _directory;

        #region Properties

        /// <summary>
        /// Log source name built from the directory's runtime type and its Name, e.g. a CDirectory
        /// named Sales gives "CDirectory-Sales".
        /// </summary>
        private string filename => $"{_directory.GetType().Name}-{_directory.Name}";

        #endregion Properties

        #region Public Methods

        public string ConnectPrivate(string userGuid, string username, string email)
        {
            try
            {
                // Blocks until the async connection completes; any exception surfacing here yields
                // null.
                return connection(email).Result;
            }
            catch (Exception e) { }
            return null;
        }

        public string ConnectPublic()
        {
            return connection(null).Result;
        }

        // * <summary>
        // * Savegarde le répertoire actif.
        // * </summary>
        public void SetDirectory(CDirectory directory)
        {
            // Hooked here so that assembly loads that fail later, while connection runs, can fall
            // back to the external folder.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(LoadFromSameFolder);
            _directory = directory;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Resolves Newtonsoft issues
        /// </summary>
        private static Assembly LoadFromSameFolder(object sender, ResolveEventArgs args)
        {
            // AssemblyName keeps only the simple name, so "Newtonsoft.Json, Version=...,
            // Culture=neutral" maps to <base dir>\external\Newtonsoft.Json.dll.
            string folderPath = Path.Combine(Path.GetDirectoryName(CPathManager.GetBasePath()) + @"\external\", new AssemblyName(args.Name).Name + ".dll");
            // Returning null lets the runtime report the original load failure.
            if (!File.Exists(folderPath)) return null;
            Assembly assembly = Assembly.LoadFrom(folderPath);
            return assembly;
        }

        private async Task<string> connection(string email = null)
        {
            try
            {
                var makedUri = makeUri(_directory.Table);
                // $count=true asks the service to include @odata.count, which the progress log
                // prints as the expected total.
                var requestString = makedUri + "contacts?$select=mobilephone,birthdate,gendercode,emailaddress1,websiteurl,address1_composite,lastname,firstname,telephone1,telephone2,telephone3,managerphone,jobtitle,company,assistantphone&$count=true";

                AuthenticationResult result = await CGraphClient.GetTokenAsync(_directory);
                var contacts = new JArray();

                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.AccessToken);

                    // Zero means unset, e.g. PageSize 0 requests pages of 1000 and PageSize 250
                    // requests pages of 250.
                    var pageSize = _directory.PageSize == 0 ? 1000 : _directory.PageSize; // default is 1000 contacts
                    CLogger.InfoLog(filename, $"PageSize : {pageSize}");
                    // Set once on the client, so the page size also applies to every nextLink
                    // request.
                    client.DefaultRequestHeaders.Add("Prefer", $"odata.maxpagesize={pageSize}");

                    do
                    {
                        var res = client.GetAsync(requestString).Result;
                        var json = res.Content.ReadAsStringAsync().Result;

                        CLogger.InfoLog(filename, "Generate query = " + requestString); // Logging requestString
                        JObject content = (JObject)JsonConvert.DeserializeObject(json);

                        var valueOfContacts = (JArray)content.GetValue("value");
                        var nextUrl = content.GetValue("@odata.nextLink");
                        var count = content.GetValue("@odata.count");

                        // Adds the current page before it is appended, e.g. 1000 already gathered
                        // plus a page of 1000 logs "2000/N"; if a page carries no count, the total
                        // prints empty.
                        CLogger.InfoLog(filename, $"Contact found : {valueOfContacts.Count + contacts.Count}/{count}");

                        foreach (var item in valueOfContacts.Children<JObject>())
                            contacts.Add(item); // Add contact to list

                        // The next link is an absolute URL that already carries the query; without
                        // it requestString becomes null and the loop ends.
                        requestString = nextUrl?.ToString();
                    }
                    while (!string.IsNullOrWhiteSpace(requestString));
                }
                CLogger.InfoLog(filename, $"End -> {contacts.Count} contacts found");
                // Serializes every gathered contact object as a single JSON array.
                return contacts.ToString();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex.Message);
                return null;
            }
        }

        private string makeUri(string connectionString)
        {
            // A relative or malformed string throws UriFormatException, which connection catches.
            var uri = new Uri(connectionString);
            var host = uri.Host;
            var uriEnd = "https://" + host + "/api/data/v9.0/";
            CLogger.InfoLog(filename, uriEnd);
            return uriEnd;
        }

        private string getJson(HttpWebResponse response)
        {
            string json;
            // Reads the whole body; disposing the reader also closes the response stream.
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                json = reader.ReadToEnd();
            }
            return json;
        }

        #endregion Private Methods
    }
}
