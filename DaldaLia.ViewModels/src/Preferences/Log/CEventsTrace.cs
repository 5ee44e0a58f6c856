/*
 * Writes debug copies of event messages into files in the temp folder while the
 * ActiveXmlEventTrace parameter is on. Init creates a single instance that forwards EVENT_TRACE
 * messages to AddTrace, and AddPluginTrace writes plugin events to a separate folder. Both run on
 * background tasks, take the same lock, and share one counter that numbers the files. A counter
 * value of zero makes either method clear its folder before writing. Errors while writing are
 * ignored.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.Messenger;

namespace DaldaLia.ViewModels.Preferences.Log
{
  public class CEventsTrace
  {
    private static CEventsTrace _instance;

    #region XML LOG

    /// <summary>
    /// Both methods share the lock and the counter. Once either method has written a file, the
    /// counter is above zero and neither folder is cleared again.
    /// </summary>
    private static Object _lockerXmlFile = new object();
    private static int _xmlFileCount = 0;

    /// <summary>
    /// Not locked. Calls after the first do nothing.
    /// </summary>
    public static void Init()
    {
      if (_instance == null)
      {
        _instance = new CEventsTrace();
        _instance.init();
      }
    }

    private void init()
    {
      CMessengerManager.EVENT_TRACE.Receive(this, onEventTrace);
    }

    private void onEventTrace(NotificationMessage<string> obj)
    {
      AddTrace(obj.Content);
    }

    /// <summary>
    /// The enabled flag is checked inside the task, so it is read when the file is written, not
    /// when AddTrace is called. Valid JSON is named after its Value.eventType and saved as .json.
    /// Other text shorter than 30 characters becomes the name itself. Anything else is named
    /// "Event" and saved as .txt.
    /// </summary>
    public static void AddTrace(string content = "")
    {
      Task.Factory.StartNew(() =>
      {
        lock (_lockerXmlFile)
        {
          if (ViewModelLocator.Parameters.ActiveXmlEventTrace.TypedValue)
          {
            try
            {
              string extension = "txt";
              string eventName = "Event";
              if (content.IsValidJson())
              {
                dynamic jsonMessage = JsonConvert.DeserializeObject(content);
                eventName = jsonMessage.Value.eventType;
                extension = "json";
              }
              else if (content.Length < 30)
              {
                eventName = content;
              }

              // Each user has their own folder. On the first write only the files in it are
              // deleted, while subfolders remain; the plugin variant deletes the whole folder.
              var folderPth = Path.Combine(Path.GetTempPath(), "caller_event_traces", ViewModelLocator.CurrentUser.Token.UserGuid);
              if (_xmlFileCount == 0)
              {
                if (Directory.Exists(folderPth))
                {
                  DirectoryInfo dir = new DirectoryInfo(folderPth);

                  foreach (FileInfo file in dir.GetFiles())
                  {
                    file.Delete();
                  }
                }
              }
              if (!Directory.Exists(folderPth))
              {
                Directory.CreateDirectory(folderPth);
              }

              var date = DateTime.Now.ToString("HH.mm.ss.fff");
              var nameFile = string.Format("{0:D4}-{1}-{2}.{3}", _xmlFileCount++, eventName, date, extension);
              File.WriteAllText(Path.Combine(folderPth, nameFile), content);
            }
            catch
            {

            }
          }
        }
      });
    }

    /// <summary>
    /// eventType goes into the file name unchanged, and the file is always .xml. The folder is
    /// shared by all users.
    /// </summary>
    public static void AddPluginTrace(string eventType, string content = "")
    {
      Task.Factory.StartNew(() =>
      {
        lock (_lockerXmlFile)
        {
          if (ViewModelLocator.Parameters.ActiveXmlEventTrace.TypedValue)
          {
            try
            {
              var folderPth = Path.Combine(Path.GetTempPath(), "caller_event_plugin_traces");
              if (_xmlFileCount == 0)
              {
                if (Directory.Exists(folderPth))
                {
                  Directory.Delete(folderPth, true);
                }
              }
              if (!Directory.Exists(folderPth))
              {
                Directory.CreateDirectory(folderPth);
              }

              var date = DateTime.Now.ToString("HH.mm.ss.fff");
              var nameFile = string.Format("{0:D4}-{1}-{2}.xml", _xmlFileCount++, eventType, date);
              File.WriteAllText(Path.Combine(folderPth, nameFile), content);
            }
            catch
            {

            }
          }
        }
      });
    }

    #endregion
  }
}
