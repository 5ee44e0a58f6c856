using ZenvoTec.Interfaces.WebServices;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Lifecycle contract: Init, then Register, then call control, then Unregister and UnInit.
    /// IsInit and IsRegister report the first two steps separately, because Register completes
    /// asynchronously and a call can fail while IsInit is already true.
    /// </summary>
    public interface IAkioUnified
    {
        /// <summary>
        /// Init Unified
        /// </summary>
        /// <param name="user">current user</param>
        /// <param name="webServicesManager">web services</param>
        void Init(CUser user, IWebServicesManager webServicesManager);

        /// <summary>
        /// Unit Akio.
        /// </summary>
        void UnInit();

        /// <summary>
        /// Returns true if Akio Unified is initialized.
        /// </summary>
        /// <returns></returns>
        bool IsInit();

        /// <summary>
        /// Returns true if Akio unified is logged on, otherwise false.
        /// </summary>
        /// <returns></returns>
        bool IsRegister();


        /// <summary>
        /// Logon Akio Unified, etablish the connection to the Akio Unified server.
        /// You should give method to callback the this instance.
        /// void method(bool isConnected)
        /// AkioConnecte operation is asynchrone.
        /// </summary>
        void Register();

        /// <summary>
        /// Logoff the Akio Unified login,.
        /// </summary>
        void Unregister();

        /// <summary>
        /// Send new state
        /// </summary>
        /// <param name="Id"></param>
        void SetStateById(int Id);

        /// <summary>
        /// When incoming call, user want to answer.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        void AnswerCall(string connectionId);

        /// <summary>
        /// To hold active call
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviceNumber">device number</param>
        void HoldCall(string connectionId, string deviceNumber);

        /// <summary>
        /// To transfer a call to a destination. To transfer a call to an application or a queue, prefix the application or queue name with a '#' (ex. '#INFORMATION')
        /// </summary>
        /// <param name="connectionId">connection Id</param>
        /// <param name="number">phone number or application</param>
        void SingleStepTransfer(string connectionId, string number);

        /// <summary>
        /// To transfer held call with connected call.
        /// </summary>
        /// <param name="connectionId">current active call connection Id</param>
        /// <param name="heldId">held call connection Id</param>
        void TransferCall(string connectionId, string heldId);

        /// <summary>
        /// To reject an incoming call.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviveNumber">device number</param>
        void RejectCall(string connectionId, string deviveNumber);

        /// <summary>
        /// To make a call.
        /// </summary>
        /// <param name="number">phone number destination</param>
        void MakeCall(string number);

        /// <summary>
        /// To hangup current call.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviveNumber">device number</param>
        void ReleaseCall(string connectionId, string deviveNumber);

        /// <summary>
        /// To restore held cal.
        /// </summary>
        /// <param name="connectionId">connection Id</param>
        /// <param name="deviceNumber">device number</param>
        void UnHoldCall(string connectionId, string deviceNumber);

        /// <summary>
        /// A call session is almost closed.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        void EndWrapUp(string connectionId);
    }
}
