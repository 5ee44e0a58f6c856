/*
 * Reads Outlook contacts through Microsoft Graph and returns them as one JSON array string, or
 * null on failure. SetDirectory must be called before either Connect method: it stores the
 * directory settings that connection reads and hooks assembly resolution to an external folder.
 * ConnectPrivate passes an email, so only that mailbox's contacts are read. ConnectPublic reads
 * contact folders of every user, filtered by the directory's Table name. Each Contact is
 * serialized, flattened by JsonHelper into path-named keys, and added to the array.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using TWS_Interfaces;
using DorsaLix;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RaldaNo;
using Microsoft.Graph;
using TelveLia;
using System.Collections.Generic;
using System.Reflection;
using TWS_Logger;


namespace ElveRa
{
   /// <summary>
   /// Implementa l'interfaccia per la get dei contatti
   /// </summary>
   public class CContactsReaderExchange2022 : IContactsReaderGeneric
   {

      /// <summary>
      /// Chiave per la decodifica della collaboration key
      /// </summary>
      protected string collaborationKey = "<collaboration-key>";


      /// <summary>
      /// Set by SetDirectory; connection reads its Table filter from here and passes it to
      /// CGraphClient, so it must be set before any Connect call.
      /// </summary>
      private CDirectory _directory;
      /// <summary>
      /// Replaced with a new list on each connection call, then filled across all result pages
      /// before the JSON conversion.
      /// </summary>
      private List<Contact> contacts;

      /// <summary>
      /// Connessione per modalitÃ  privata
      /// </summary>
      /// <param name="email"></param>
      /// <returns></returns>
      public string ConnectPrivate(string userGuid, string username, string email)
      {
         try
         {
            // Blocks until the asynchronous read finishes; connection already turns its own
            // failures into null, and this catch does the same for anything raised while waiting.
            return connection(email).Result;

         }
         catch (Exception)
         {

            return null;
         }

      }

      /// <summary>
      /// Connessione per modalitÃ  globale
      /// </summary>
      /// <returns></returns>
      public string ConnectPublic()
      {
         // With no email, connection takes the all-users, folder-based path.
         return connection().Result;
      }

      /// <summary>
      /// Imposta la classe per il parsing dei dati della directory
      /// </summary>
      /// <param name="directory"></param>
      public void SetDirectory(CDirectory directory)
      {
         // Each call adds one more handler to the process-wide resolve event.
         AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(LoadFromSameFolder);

         _directory = directory;
      }

      /// <summary>
      /// Runs when the runtime cannot locate an assembly. A request for "Foo, Version=..." maps to
      /// Foo.dll in the external subfolder of the base path's directory. Returning null lets
      /// resolution fail as usual.
      /// </summary>
      private static Assembly LoadFromSameFolder(object sender, ResolveEventArgs args)
      {
         var assemblyName = new AssemblyName(args.Name);
         var dllName = assemblyName.Name + ".dll";
         var pathFolder = Path.GetDirectoryName(CPathManager.GetBasePath()) + "\\external\\";
         var assemblyPath = Path.Combine(pathFolder, dllName);
         if (!File.Exists(assemblyPath)) return null;
         Assembly assembly = Assembly.LoadFrom(assemblyPath);
         return assembly;
      }


      /// <summary>
      /// Esegue la connessione
      /// </summary>
      /// <returns></returns>
      private async Task<string> connection(string email = null)
      {
         try
         {
            string ConnectionString = _directory.ConnectionString;
            string host = _directory.Host;
            string[] scopes = new string[] { "https://graph.microsoft.com/.default" };

            string domain = _directory.Domain;

            bool singleUser = false;

            


            // Any non-null email, even an empty one, selects single-user mode.
            if (email != null)
            {
               singleUser = true;
            }

            contacts = new List<Contact>();

            GraphServiceClient graphClient = CGraphClient.GraphClient(_directory);
            JArray JsonContacts = new JArray();

            if (singleUser)
            {
               // Users are fetched page by page until NextPageRequest is null, so every user in
               // the tenant is compared.
               var users = await graphClient.Users.Request().GetAsync();
               var all = users.CurrentPage.ToList();

               while (users.NextPageRequest != null)
               {
                  users = users.NextPageRequest.GetAsync().Result;
                  all.AddRange(users.CurrentPage);
               }

               foreach (var user in all)
               {
                  Console.WriteLine(user.Mail);
                  // The comparison ignores case, and users without Mail never match because of the
                  // null-conditional. Only the first matching user's contacts are read, then the
                  // loop stops.
                  if (user.Mail?.ToLower() == email.ToLower())
                  {
                     var contactsRequest = await graphClient.Users[user.Id].Contacts
                   .Request()
                   .GetAsync();

                     contacts.AddRange(contactsRequest.CurrentPage);

                     while (contactsRequest.NextPageRequest != null)
                     {
                        contactsRequest = await contactsRequest.NextPageRequest.GetAsync();
                        contacts.AddRange(contactsRequest.CurrentPage);
                     }

                     break;

                  }
               }

            }
            else
            {
               var users = await graphClient.Users.Request().GetAsync();
               var all = users.CurrentPage.ToList();

               while (users.NextPageRequest != null)
               {
                  users = users.NextPageRequest.GetAsync().Result;
                  all.AddRange(users.CurrentPage);
               }

               // Asks Graph to list hidden contact folders as well.
               var queryOptions = new List<QueryOption>()
               {
                  new QueryOption("includeHiddenFolders", "true")
               };

               foreach (var user in all)
               {
                  try
                  {
                     Console.WriteLine(user.Mail);
                     // Only one request of up to 100 folders is made per user; further folder
                     // pages are not requested.
                     var contactFolders = await graphClient.Users[user.Id].ContactFolders.Request(queryOptions).Top(100).GetAsync();
                     foreach (var folder in contactFolders)
                     {
                        Console.WriteLine(folder.DisplayName);
                        // An empty Table reads every folder. Otherwise only folders whose display
                        // name equals Table exactly are read.
                        if (folder.DisplayName == _directory.Table || _directory.Table == "")
                        {
                           var contactsRequest = await graphClient.Users[user.Id].ContactFolders[folder.Id].Contacts.Request().GetAsync();
                           contacts.AddRange(contactsRequest.CurrentPage);

                           while (contactsRequest.NextPageRequest != null)
                           {
                              contactsRequest = contactsRequest.NextPageRequest.GetAsync().Result;
                              contacts.AddRange(contactsRequest.CurrentPage);
                           }
                        }


                     }
                  }
                  catch (Exception)
                  {

                     // A user whose folders or contacts cannot be read is skipped, and the
                     // contacts gathered so far are kept.
                     continue;
                  }
                  
               }
            }

            
            foreach (var contact in contacts)
            {
               // Each contact goes through Json.NET serialization, then flattening, so nested
               // properties become top-level keys of one object.
               JsonContacts.Add(JToken.FromObject(JsonHelper.DeserializeAndFlatten(JsonConvert.SerializeObject(contact))));
               Console.WriteLine(contact.DisplayName);
            }

            return JsonContacts.ToString();
         }
         catch (Exception e)
         {
            // Only the message is logged, and the caller receives null.
            CLogger.Error(e.Message);
            return null;
         }
      }

      /// <summary>
      /// Reads the whole response body as text. The using block disposes the reader.
      /// </summary>
      private string getJson(HttpWebResponse response)
      {
         string json;

         using (System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream()))
         {
            json = sr.ReadToEnd();
         }

         return json;
      }
   }


   public static class JsonHelper
   {
      /// <summary>
      /// Turns any JSON text into a dictionary keyed by path. For example, {"a":{"b":1},"c":[5,6]}
      /// yields a.b=1, c1=5 and c2=6.
      /// </summary>
      public static Dictionary<string, object> DeserializeAndFlatten(string json)
      {
         var d = new Dictionary<string, object>();
         JToken token = JToken.Parse(json);
         FillDictionaryFromJToken(d, token, "");
         return d;
      }

      private static void FillDictionaryFromJToken(Dictionary<string, object> dict, JToken token, string prefix)
      {
         switch (token.Type)
         {
            case JTokenType.Object:
               foreach (JProperty prop in token.Children<JProperty>())
               {
                  FillDictionaryFromJToken(dict, prop.Value, Join(prefix, prop.Name));
               }
               break;

            case JTokenType.Array:
               // Elements are numbered from 1 and appended to the prefix without a dot, so
               // elements of "emails" become emails1, emails2. Empty arrays and objects add no
               // key.
               int index = 1;
               foreach (JToken value in token.Children())
               {
                  FillDictionaryFromJToken(dict, value, prefix + index.ToString());
                  index++;
               }
               break;

            default:
               // Any other token is a leaf, and a JSON null is stored as null. A scalar at the top
               // level gets the empty key. Add throws if a key repeats.
               dict.Add(prefix, ((JValue)token).Value);
               break;
         }
      }

      private static string Join(string prefix, string name)
      {
         // A dot is inserted only when the prefix is non-empty, so top-level names keep their
         // plain form.
         return (string.IsNullOrEmpty(prefix) ? name : prefix + "." + name);
      }
   }
}
