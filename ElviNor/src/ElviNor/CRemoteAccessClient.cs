using NamedPipeWrapper;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Interfaces;

using Desktop.WPF;
using System.Diagnostics;
using System.Threading;

namespace ElviNor
{
  public class CRemoteAccessClient : IRemoteAccessClient
  {
    public string SessionUrl
    {
      get { return sessionurl;}
    }
    /// <summary>
    /// Server object.
    /// </summary>
    public  static NamedPipeServer<string> server;

    private string hosturl;
    private string sessionurl;

    /* -- Instance -- */
    private static CRemoteAccessClient instance = null;
    public static CRemoteAccessClient Instance
    {
      get
      {
                if (instance == null)
                {
                    instance = new CRemoteAccessClient();
                }
        return instance;
      }
    }
    public async Task<string> Start(string hosturl)
    {
      // Cleared first so a run that never gets a link returns null instead of the previous
      // session's link.
      Instance.sessionurl = null;

      // Only one server may own the pipe name, so any earlier server is stopped before a new one
      // takes the same name.
      if (server != null) 
      {
            server.Stop();
       }
      
      server = new NamedPipeServer<string>("twsremoteaccess");

      // Handlers are attached before Start so the helper's first connection cannot arrive
      // unobserved.
      server.ClientConnected += Server_ClientConnected;
      server.ClientMessage += Server_ClientMessage;
      server.ClientDisconnected += Server_ClientDisconnected; ;
      CLogger.Debug("Start pipeServer");
      server.Error += Server_Error; ;
      server.Start();


      this.hosturl = hosturl;

      // The helper is looked for beside the application first, then in the tools subfolder.
      string rcBinaryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"", "Desktop.WPF.exe");
      rcBinaryPath = File.Exists(rcBinaryPath) ? rcBinaryPath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"tools", "Desktop.WPF.exe");

      if (File.Exists(rcBinaryPath))
      {
        Action action = () =>
        {
          Process process = new Process
          {
            StartInfo =
                    {
                        FileName = rcBinaryPath,
                        Arguments = "",
                        CreateNoWindow = true,
                        ErrorDialog = false,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden
                    }
          };

          if (!process.Start())
          {
            // A failed launch completes the pending wait with false, so WaitForClientConnection
            // reports no connection.
            tcsUtterances?.TrySetResult(false);
          }
        };
        Task t = new Task(action);
        t.Start();

      }
      else
      {
        throw new FileNotFoundException("File not found " + rcBinaryPath);
      }

      CLogger.Debug("Wait for connection");
      bool bConnected = await WaitForClientConnection();
      if (bConnected)
      {

        CLogger.Debug("Wait for GetSessionUrl");
        sessionurl = await GetSessionUrl(hosturl);

        CLogger.Debug("Return url " + sessionurl);

      }

      return sessionurl;

    }
    private void Server_Error(Exception exception)
    {
      CLogger.Error(exception.Message);
    }

    public void Stop()
    {
      // Each pass closes the first connection, which removes it from the list and ends the loop.
      while (server._connections.Count>0)
      {
        //Stop each connection from the server 
        //(this will call the closed function from each class in the server)
        server.PushMessage("DisconnectAllViewers");
        server._connections[0].Close();
        Task.Delay(100);
      }
      server.Stop();

    }

    public static TaskCompletionSource<object> tcsUtterances;

    /// <summary>
    /// Returns true only when the awaited signal is the string "connected"; any other result counts
    /// as not connected.
    /// </summary>
    public async Task<bool> WaitForClientConnection()
    {
      // All requests share one completion source, so an outstanding one is awaited before it is
      // replaced.
      if (tcsUtterances?.Task != null)
      {
        await tcsUtterances.Task;
      }
      tcsUtterances = new TaskCompletionSource<object>();

      object conn = await tcsUtterances.Task;
      return conn as string == "connected" ? true : false;
    }
    public async Task<string> GetSessionUrl(string hosturl)
    {
      string retURL = string.Empty;

      NamePipeMessage pipe = new NamePipeMessage()
      {
        Command = "GetSessionUrl",
        Parameters = hosturl,
      };

      if (tcsUtterances?.Task != null)
      {
        await tcsUtterances.Task;
      }
      tcsUtterances = new TaskCompletionSource<object>();

      CLogger.Debug("Push Message: {0}", pipe.ToString());
      server.PushMessage(pipe.ToString());
      // The reply, a "connected" signal and a launch failure all complete this same task.
      var result = tcsUtterances.Task;

      // Waits at most 15000 ms, or 15 seconds, for the helper's reply; on timeout the server is
      // stopped and null is returned.
      bool bRes = result.Wait(15000);
      if (bRes)
      {
        retURL = result.Result as string;

        // A new connection can signal while the link is awaited; the request is then sent again.
        if (retURL == "connected") {
          //new connection
          retURL = await GetSessionUrl(hosturl);
        }
        else
        {
          CLogger.Debug("Linkurl " + retURL);
        }
      }
      else
      {
        retURL = null;
        server.Stop();
        CLogger.Debug("Remote => Timeout");
      }
      CLogger.Debug("GetSessionUrl return :{0}", retURL);
      return retURL;
    }
    private static void Server_ClientDisconnected(NamedPipeConnection<string, string> connection)
    {
      CLogger.Debug("Client {0} is now disconnected!", connection.Id);
      // Any client disconnect stops the whole server.
      server.Stop();

    }
    private static void Server_ClientMessage(NamedPipeConnection<string, string> connection, string message)
    {
      string retURL = null;
      NamePipeMessage pipeMessage = Newtonsoft.Json.JsonConvert.DeserializeObject <NamePipeMessage>(message);
      switch (pipeMessage.Command)
      {
        // Remote Access
        case "ConnectedResult":
          if (pipeMessage.Status)
           {

          }

          break;
        case "GetSessionUrlResult":
          retURL = pipeMessage.Parameters;

          break;

      }
      // Every message completes the pending wait; ConnectedResult and unknown commands complete it
      // with null.
      tcsUtterances?.TrySetResult(retURL);

    }
    private static void Server_ClientConnected(NamedPipeConnection<string, string> connection)
    {
      CLogger.Debug("Client {0} is now connected!", connection.Id);
      //Signal System with connected state

      
      tcsUtterances?.TrySetResult("connected");

      NamePipeMessage pipe = new NamePipeMessage()
      {
        Command = "namePipeMessage",
      };
      server.PushMessage(pipe.ToString());
    }
  }
}
