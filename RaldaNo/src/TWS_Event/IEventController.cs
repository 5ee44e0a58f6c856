/*
 * Contract for a server event link: Init takes the host, with port 9004 and application TWS_CALLER
 * by default, Connect takes a token, and events arrive as strings through OnEvent.
 */
namespace TWS_Event
{
    using System;
    using RaldaNo;

    public interface IEventController
    {
        event Action<string> OnEvent;

        bool TcpIsConnected { get; }

        void Init(
            string servernameOrIp, 
            int port = 9004, 
            EApplication application = EApplication.TWS_CALLER,
            string connectionMessage = null,
            string appVersion = null,
            CAppEnvironment environment = null
            );

        void Connect(string tokenGuid);

        bool SendMessage(string message);
    }
}
