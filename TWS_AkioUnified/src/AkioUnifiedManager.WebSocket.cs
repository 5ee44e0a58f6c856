/*
 * Keeps one WebSocket connection to the Akio user-service event bus for an AkioUnifiedManager, and
 * defines the JSON data classes used for requests and received results. Connect builds a URL from
 * a random number and an 8-character key, then wires four socket events. When the socket opens,
 * the manager's WSRegister runs after a 500 ms delay, and StartRegister sends a register frame
 * built from the manager's loginResult. An incoming 'o' frame starts a 5-second ping loop. An 'a'
 * frame is split into messages whose body messageType picks a typed result, which goes to a
 * manager callback on a thread-pool task.
 */
using Telvirex.TWS.GenericClass;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TWS_Logger;

namespace TWS_AkioUnified{
    /// <summary>
    /// Holds the socket, the manager it reports to, and the two random values that name the
    /// connection; each Connect replaces the socket field, so Disconnect and the ping loop act on
    /// the latest socket.
    /// </summary>
    public class WebSocketManager{
		/// <summary>
		/// Back-reference used for WSRegister, for the login data inside WSLogin, and for every
		/// result callback; result fields such as wsLoginResult are written onto it before their
		/// callback is scheduled.
		/// </summary>
		public AkioUnifiedManager clientAkio;
		public WebSocketManager(AkioUnifiedManager _clientAkio) { clientAkio = _clientAkio; }
		/// <summary>
		/// Server segment of the URL; Random.Next excludes its upper bound, so the value is 1 to
		/// 999.
		/// </summary>
		private int random;
        /// <summary>
        /// Session segment of the URL, a fresh 8-character KeyGenerator key on each Connect; it is
        /// separate from the server's session_uuid used in message addresses.
        /// </summary>
        private string sessionId;
        private WebSocketSharp.WebSocket webSocket;

        public void Connect(string _url){
			try
			{
				var randomGeneretor = new Random();
				random = randomGeneretor.Next(1, 1000);
				sessionId = KeyGenerator.GenerateKey(8);
				string url = "wss://" + AkioUnifiedManager.akioDomain + "/user-service/eventbus/" + random.ToString() + "/"+ sessionId+"/websocket";
				CLogger.Info("WebSocketManager::Connect()-> " + url);

				webSocket = new WebSocketSharp.WebSocket(url);

				webSocket.OnOpen += WebSocket_OnOpen;
				webSocket.OnMessage += WebSocket_OnMessage;
				webSocket.OnError += WebSocket_OnError;
				webSocket.OnClose += WebSocket_OnClose;

				webSocket.Connect();
			}
			catch (Exception err)
			{
				CLogger.Error("WebSocketManager::StartRegister()->Connect: " + err.Message);
			}
		}

		/// <summary>
		/// Close and error events are only logged; nothing reconnects, and the ping loop ends on
		/// its own once IsAlive turns false.
		/// </summary>
		private void WebSocket_OnClose(object sender, WebSocketSharp.CloseEventArgs e)
		{
			CLogger.Info(String.Format("WebSocketManager::OnClose()-> {0}, {1}", e.Code, e.Reason));
		}

		/// <summary>
		/// Errors are logged at Info level and neither stop the ping loop nor trigger a reconnect.
		/// </summary>
		private void WebSocket_OnError(object sender, WebSocketSharp.ErrorEventArgs e)
		{
			CLogger.Info("WebSocketManager::OnError()-> " + e.Message);
		}

		/// <summary>
		/// Registration runs on a pool thread after 500 ms, so this handler returns at once; the
		/// manager's WSRegister then continues the registration.
		/// </summary>
		private void WebSocket_OnOpen(object sender, EventArgs e)
		{
			CLogger.Info("WebSocketManager::OnOpen()");
			Task.Run(async () =>
			{
				await System.Threading.Tasks.Task.Delay(500);
				this.clientAkio.WSRegister();
			});


		}

		/// <summary>
		/// Asks the socket to close, and the close handler logs the outcome; if Connect never
		/// created a socket, the resulting exception is caught and logged.
		/// </summary>
		public void Disconnect()
		{
			try
			{
				CLogger.Info("WebSocketManager::Disconnect()");
				webSocket.Close();
			}
			catch (Exception err)
			{
				CLogger.Error("WebSocketManager::Disconnect()->Exception: " + err.Message);
			}
		}


		/// <summary>
		/// Dispatches on the first character of each text frame: 'o' marks the socket ready, and
		/// 'a' carries a JSON array of strings, each itself a JSON message; other frame types are
		/// ignored. Any parse failure, including an empty frame where Data[0] throws, stops
		/// processing of the rest of that frame with a single error log.
		/// </summary>
		private void WebSocket_OnMessage(object sender, WebSocketSharp.MessageEventArgs e)
		{
			try
			{
				CLogger.Info("WebSocketManager::OnMessage()-> "+e.Data);
				Console.WriteLine("WebSocketManager::OnMessage()-> " + e.Data);
				var frameType = e.Data[0];
				switch (frameType)
				{
					case 'o':
						{
							CLogger.Info("WebSocketManager::OnMessage()->Socket ready");
							// Starts the keep-alive loop; each 'o' frame received starts another
							// loop.
							Task.Run(() => { this.StartSendingPing(); });
						}
						;break;

					case 'a':
						{
							Console.WriteLine("OnMessage->Received");
							// Substring(1) drops the leading 'a', so the rest, e.g.
							// ["{\"type\":\"rec\",...}"], parses as a string array.
							var messages = JsonConvert.DeserializeObject<string[]>(e.Data.Substring(1));
							foreach (var message in messages){
								var wsMessage = JsonConvert.DeserializeObject<WSMessage>(message);
								// Only "rec" messages are dispatched; any other type only writes a
								// console line.
								if (wsMessage.type == "rec"){ 
									// The body is a JSON string parsed twice: first into the
									// common header to read messageType, then into the full type
									// for the matching case.
									var wsBodyHeader = JsonConvert.DeserializeObject<WSBobyHeader>(wsMessage.body);
									// A messageType with no case falls through without any log.
									switch (wsBodyHeader.messageType){
										case "LoginResult":
										{
											// LoginResult, LogoutResult and StateChangeResult are
											// stored on the manager and their callbacks take no
											// argument; the other cases pass the parsed event
											// directly. Separate Task.Run calls may run
											// concurrently, so callbacks for consecutive messages
											// have no guaranteed order.
											clientAkio.wsLoginResult = JsonConvert.DeserializeObject<WSLoginResult>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnLoginResult(); });
										}; break;

										case "LogoutResult":
										{
											clientAkio.wsLogoutResult = JsonConvert.DeserializeObject<WSLogoutResult>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnLogoutResult(); });
											// OnLogoutResult and Disconnect run as independent
											// tasks, so the socket may close before, during or
											// after the logout callback.
											Task.Run(() => { this.Disconnect(); });
												
										}; break;

										case "StateChangeResult":
										{
											clientAkio.wsStateChangeResult = JsonConvert.DeserializeObject<WSStateChangeResult>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnStateChangeResult(); });
										}
										; break;

										// Each event is deserialized on the socket's thread before
										// Task.Run, so a malformed body is caught by this method's
										// handler rather than inside the callback.
										case "CallRequestDTO":
										{
											var wsEvent = JsonConvert.DeserializeObject<WSCallRequestDTO>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnCallRequestDTO(wsEvent); });
										};break;

										case "IncomingCallInteractionDTO": {
												var wsEvent = JsonConvert.DeserializeObject<WSIncomingCallInteractionDTO>(wsMessage.body);
												//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
												Task.Run(() => { this.clientAkio.OnIncomingCallInteractionDTO(wsEvent); });
												};break;

										case "IncomingAgentCall": {
										    var wsEvent = JsonConvert.DeserializeObject<WSIncomingAgentCall>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnIncomingAgentCall(wsEvent); });
										};break;

										case "PartnerOutDTO": {
											var wsEvent = JsonConvert.DeserializeObject<WSPartnerOutDTO>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnPartnerOutDTO(wsEvent); });
										};break;

										case "PartnerInDTO": {
											var wsEvent = JsonConvert.DeserializeObject<WSPartnerInDTO>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnPartnerInDTO(wsEvent); });
										};break;

										case "InteractionAutoAccepted": {
											var wsEvent = JsonConvert.DeserializeObject<WSInteractionAutoAccepted>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnInteractionAutoAccepted(wsEvent); });
										};break;

										case "ForceCloseVoice": {
											var wsEvent = JsonConvert.DeserializeObject<WSForceCloseVoice>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnForceCloseVoice(wsEvent); });
										};break;

										case "HoldCallResult": {
											var wsEvent = JsonConvert.DeserializeObject<WSHoldCallResult>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnHoldCallResult(wsEvent); });
										};break;

										case "CallStatusResponse": {
											var wsEvent = JsonConvert.DeserializeObject<WSCallStatusResponse>(wsMessage.body);
											//;Forcing starting the thread by using Task.Run to avoid thread locking from Websocket
											Task.Run(() => { this.clientAkio.OnCallStatusResponse(wsEvent); });
										};break;

									}	
								}

								else
									Console.WriteLine("OnMessage->Received->Unknown: {br}");
							}
						}
						;break;

				}
				
			}
			catch (Exception err)
			{
				CLogger.Error("WebSocketManager::OnMessage()->Exception: " + err.Message);
			}
			
		}
		/// <summary>
		/// Pings every 5 seconds while the socket reports alive, then logs its stop. Because it is
		/// async void, its exceptions do not return to the Task.Run that started it.
		/// </summary>
		private async void StartSendingPing()
		{
			Console.WriteLine("WebSocketManager->StartSendingPing()->Start");
			while (webSocket.IsAlive == true)
			{
				if (webSocket.IsAlive == true)
				{
					Console.WriteLine("StartSendingPing.");
					var ping = new WSPing();
					var pingJson = JsonConvert.SerializeObject(ping);
					// A ping is serialized twice, first to {"type":"ping"} and then wrapped as
					// ["{\"type\":\"ping\"}"], matching the array framing of incoming 'a' frames.
					var pingFrame = JsonConvert.SerializeObject(new string[1]{ pingJson });
					webSocket.Send(pingFrame);
					await System.Threading.Tasks.Task.Delay(5000);
				}
			}
			Console.WriteLine("WebSocketManager->StartSendingPing()->Stop");
		}

		/// <summary>
		/// Sends the register frame. Connect must already have created the socket, and the
		/// manager's loginResult must be set, since WSLogin reads session_uuid and access_token.
		/// Failures are only logged.
		/// </summary>
		public void StartRegister()
		{
			//Inicia o Registro do usuario
			try
			{
				Console.WriteLine("WebSocketManager->StartRegister()");
				var login = new WSLogin(this.clientAkio);
				var loginJson = JsonConvert.SerializeObject(login);
				// Outgoing messages use the same one-element string-array wrapping as the ping.
				var loginFrame = JsonConvert.SerializeObject(new string[1]{loginJson});
				Console.WriteLine("WebSocketManager->StartRegister()-> " + loginFrame);
				this.webSocket.Send(loginFrame);
			}
			catch (Exception err)
			{
				CLogger.Error("WebSocketManager::StartRegister()->Exception: " + err.Message);
			}
		}

	}


	/// <summary>
	/// When these request classes are serialized with Json.NET, their property names become the
	/// JSON keys unchanged, so renaming a property changes the wire format.
	/// </summary>
	public class LoginPayload
    {
        public String phoneNumber { get;set;}
        public String type { get; set; }

        public LoginPayload(string _phoneNumber, string _type) { phoneNumber = _phoneNumber;type = _type; }
    }

	public class LogoutPayload
	{
		public String session_uuid{ get; set; }
		public String reason { get; set; }
		public LogoutPayload(string _session_uuid, string _reason) { session_uuid = _session_uuid; reason= _reason; }
	}

	public class StateChangePayload
	{
		public int stateId { get; set; }
		public String sessionUuid { get; set; }
		public bool unblockAgent { get; set; }
		public StateChangePayload(int _stateId, string _session_uuid, bool _unblockAgent) { 
			stateId = _stateId; 
			sessionUuid = _session_uuid; 
			unblockAgent= _unblockAgent; 
			}
	}

	/// <summary>
	/// sender is fixed to "USER"; only the session, contact and state come from the caller.
	/// </summary>
	public class IncommingCallPayload
	{
		public String sessionUuid { get; set; }
		public String contactId { get; set; }
		public String sender { get; set; }
		public String state { get; set; }

		public IncommingCallPayload(string _session_uuid, string _contactId, string _state) { 
			sessionUuid = _session_uuid; 
			contactId = _contactId;
			sender = "USER";
			state = _state; 
		}
	}

	public class OutgoingCallPayload
	{
		public string sessionUuid { get; set; }
		public string phoneNumber{ get; set; }
		public string serviceId { get; set; }
		public OutgoingCallPayload(string _session_uuid, string _phoneNumber, string _serviceId) { sessionUuid = _session_uuid; phoneNumber = _phoneNumber; serviceId = _serviceId; }
	}

	public class ConsultCallPayload
	{
		public string sessionUuid { get; set; }
		public string interactionUuid { get; set; }	
		public int targetOperatorId { get; set; }
		public bool consultCall { get; set; }
		public string phoneNumber { get; set; }
		public bool external { get; set; }

		public ConsultCallPayload(string _session_uuid, string _interactionUuid, int _targetOperatorId, bool _consultCall, string _phoneNumber, bool _external)
		{ 
			sessionUuid = _session_uuid; 
			interactionUuid = _interactionUuid; 
			targetOperatorId = _targetOperatorId;
			consultCall = _consultCall;
			phoneNumber = _phoneNumber;
			external = _external;
		}
	}

	/// <summary>
	/// Constructor arguments are ordered differently from the properties: contactId is second and
	/// consultCallCommPoint third, so callers must follow the signature, not the field list.
	/// </summary>
	public class TransferCallPayload
	{
		public string sessionUuid{ get; set; }
		public bool external { get; set; }
		public int destAgentId{ get; set; }
		public string destinationPhoneNumber { get; set; }
		public string contactId { get; set; }
		public bool blind { get; set; }
		public string consultCallCommPoint { get; set; }
		public int focusTime { get; set; }

		public TransferCallPayload(string _session_uuid, String _contactId, string _consultCallCommPoint, bool _blind, bool _external, int _destAgentId, string _destinationPhoneNumber, int _focusTime)
		{ 
			sessionUuid = _session_uuid; 
			external = _external;
			destAgentId = _destAgentId;
			destinationPhoneNumber = _destinationPhoneNumber;
			contactId = _contactId;
			blind = _blind;
			consultCallCommPoint = _consultCallCommPoint;
			focusTime = _focusTime;
		}
	}

	public class HoldUnHoldCallPayload
	{
		public string sessionUuid { get; set; }
		public string contactId{ get; set; }
		public bool hold { get; set; }
		
		public HoldUnHoldCallPayload(string _session_uuid, string _contactId, bool _hold) { sessionUuid = _session_uuid; contactId = _contactId; hold = _hold; }
	}
	/// <summary>
	/// The constructor always sets focusTime to 0; the public setter can still change it
	/// afterwards.
	/// </summary>
	public class CallClosedPayload
	{
		public string interactionUuid { get; set; }
		public string sessionUuid{ get; set; }
		public int focusTime { get; set; }
		public CallClosedPayload(string _session_uuid, string _interactionUuid) { 
			interactionUuid = _interactionUuid; 
			sessionUuid = _session_uuid;
			focusTime = 0;
		}
	}
	public class CallHangupPayload
	{
		public string interactionUuid { get; set; }
		public string sessionUuid { get; set; }
		public CallHangupPayload(string _session_uuid, string _interactionUuid) { sessionUuid = _session_uuid; interactionUuid = _interactionUuid; }
	}


	/// <summary>
	/// session_uuid and access_token are read by WSHeaders and WSLogin to build the register frame.
	/// </summary>
	public class LoginResult
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public string session_uuid { get;set;}
    }

    /// <summary>
    /// Envelope for one message inside an 'a' frame; body stays a raw JSON string, so it can be
    /// parsed once for its header and once for its full type.
    /// </summary>
    public class WSMessage
    {
        public String type { get; set; }
        public String address { get; set; }
        public String body { get; set; }

	}

	/// <summary>
	/// Holds the header fields shared by every body; Json.NET ignores the other body fields when
	/// filling it.
	/// </summary>
	public class WSBobyHeader
    {
        public string messageType { get; set; }
        public string sessionUuid { get; set; }
        public int messageIndex { get; set; }
	}

	/// <summary>
	/// Because WSLoginResult.states is this wrapper, the body nests the array as states.states.
	/// </summary>
	public class WSStates {
		public DorsaLix.AkioState[] states { get; set; }
	}

	/// <summary>
	/// The result classes below mirror message bodies; Json.NET leaves any field a body lacks at
	/// its default, such as null, 0 or false.
	/// </summary>
	public class WSLoginResult
	{
        public string messageType { get; set; }
        public string sessionUuid { get;set; }
        public int messageIndex { get; set; }
        public int agentNumber { get; set; }
        public WSStates states { get; set; }
        public int stateIdSelected { get; set; }
        public string stateSelectedCapabilities { get; set; }
        public int chatCloseWrapupTime { get; set; }
        public int callCloseWrapupTime { get; set; }
        public bool recordControl { get; set; }
        public bool recordAtLogin { get; set; }
        public bool ale { get; set; }
	}

	public class WSLogoutResult
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public string reason { get; set; }
	}

	public class WSStateChangeResult
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public int result { get; set; }
		public int stateId { get; set; }
		public string stateCapabilities { get; set; }
		public string forceStateChange { get; set; }
	}

	public class WSCallRequestDTO
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public string scenCallFlow { get; set; }
		public string contactId { get; set; }
		public string commPoint { get; set; }
		public string contactPhoneNumber { get; set; }
		public string decoratedContactPhoneNumber { get; set; }
		public string cleanedPhoneContactNumber { get; set; }
		public bool anonymous { get; set; }
		public string serviceName { get; set; }
		public int serviceId { get; set; }
		public int languageId { get; set; }
		public int competenceId { get; set; }
		public string realTimeQueueName { get; set; }
		public int delay { get; set; }
		public string fileId { get; set; }
		public int customerNumber { get; set; }
		public string requalifyRealTimeQueueName { get; set; }
		public string requalifyAgentName { get; set; }
		public string srcAgentName { get; set; }
		public String[] customers { get; set; }
		public bool allowRefusal { get; set; }
		public string wrapupTime { get; set; }
	}

	public class WSIncomingCallInteractionDTO
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public int agentId { get; set; }
		public string tenantUuid { get; set; }
		public string contactId { get; set; }
		public string commPoint { get; set; }
		public string capabilities { get; set; }
		public string requalifyRealTimeQueueName { get; set; }
		public string requalifyAgentName { get; set; }
		public string contactFrom { get; set; }
		public string decoratedContactFrom { get; set; }
		public bool anonymous { get; set; }
		public int waitingTime { get; set; }
		public string[] customerIds { get; set; }
		public string conversationUuid { get; set; }
		public String serviceName { get; set; }
		public int serviceId { get; set; }
		public int languageId { get; set; }
		public int competenceId { get; set; }
		public string nickname { get; set; }
		public string tranfertAgentName { get; set; }
		public bool beingTransferred { get; set; }
		public string changeCallToAcd { get; set; }
		public string rtqName { get; set; }
		public string recordStatus { get; set; }
		public bool phoneAlreadyPickedUp { get; set; }
		public bool hideIncomingCallPopup { get; set; }
		public string acdGenericMessageDTO { get; set; }
		public string wrapupTime { get; set; }
	}

	public class WSIncomingAgentCall
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public string commPoint { get; set; }
		public bool transferable { get; set; }
		public bool external { get; set; }
		public string relatedInteractionUuid { get; set; }
		public int targetOperatorId { get; set; }
		public string targetPhoneNumber { get; set; }
		public string targetOperatorName { get; set; }
		public string relatedInteractionCallType { get; set; }
		public bool phoneAlreadyPickedUp { get; set; }
	}

	public class WSPartnerOutDTO
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public String agentId { get; set; }
		public string agentNumber { get; set; }
		public string tenantUuid { get; set; }
		public string contactId { get; set; }
		public string commPoint { get; set; }
		public string capabilities { get; set; }
		public bool partnerHangedUp { get; set; }
		public string callType { get; set; }
		public string forceCloseByExternalDistribution { get; set; }
	}

	public class WSPartnerInDTO
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public String agentId { get; set; }
		public string agentNumber { get; set; }
		public string tenantUuid { get; set; }
		public string contactId { get; set; }
		public string commPoint { get; set; }
		public string capabilities { get; set; }
		public string customerNumber { get; set; }
		public string callType { get; set; }
	}

	public class WSCallStatusResponse
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public string interactionUuid { get; set; }
		public string status { get; set; }
		public string interactionState { get; set; }
		public string callType { get; set; }
		public string recordStatus { get; set; }
		public string commPoint { get; set; }
		public bool onCommPoint { get; set; }
		public string phoneState { get; set; }
	}
	public class WSHoldCallResult
	{

		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public string tenantUuid { get; set; }
		public string contactId { get; set; }
		public string commPoint { get; set; }
		public string capabilities { get; set; }
		public bool successful { get; set; }
		public bool hold { get; set; }
		public string callType { get; set; }
		public bool enableAction { get; set; }
		public bool focusOnCall { get; set; }
	}
	public class WSForceCloseVoice
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public String interactionUuid { get; set; }
	}

	public class WSInteractionAutoAccepted
	{
		public string messageType { get; set; }
		public string sessionUuid { get; set; }
		public int messageIndex { get; set; }
		public string interactionUuid { get; set; }
		public bool accepted { get; set; }
	}


	public class WSHeaders
    {
        public string sessionUuid { get; set; }
        public string Authorization { get; set; }
        public string messageType { get; set; }
        public string phoneNumber { get; set; }
        public string userLogin { get; set; }

        /// <summary>
        /// Reads clientAkio.loginResult without a null check, so loginResult must be set before any
        /// header is built; Authorization becomes "Bearer " followed by the access token.
        /// </summary>
        public WSHeaders(AkioUnifiedManager clientAkio, string _messageType)
        {
            sessionUuid = clientAkio.loginResult.session_uuid;
            Authorization = "Bearer " + clientAkio.loginResult.access_token;
            messageType = _messageType;
            phoneNumber = clientAkio.phoneNumber; userLogin = clientAkio.userLogin;
        }
    }
    /// <summary>
    /// Register request addressed to "EB_TO_USER_" plus the session_uuid, with a RegisterSession
    /// header; it serializes to the keys type, address and headers.
    /// </summary>
    public class WSLogin
    {
        public String type { get; set; }
        public String address { get; set; }
        public WSHeaders headers { get; set; }

        public WSLogin(AkioUnifiedManager clientAkio) {
            type = "register";
            address = "EB_TO_USER_" + clientAkio.loginResult.session_uuid;
            headers = new WSHeaders(clientAkio, "RegisterSession");
        }
    }

    /// <summary>
    /// Keep-alive message that serializes to {"type":"ping"}.
    /// </summary>
    public class WSPing
    {
        public String type { get; set; }

        public WSPing() { type = "ping"; }
    }


    /// <summary>
    /// Per-call record: the identifier is kept in the private mSessionId and read through
    /// getSessionId or getCcoId, while every other field is public and set directly.
    /// </summary>
    public class AkioSession
	{
		String mSessionId;

		public int ccoId;

		public RaldaNo.ECCoState eccoState;
		public RaldaNo.ECCoType eccoType;

		public RaldaNo.EConnectionDirection connectionDirection;
		public RaldaNo.EConnectionState connectionState;

		public string callerDisplayName;
		public string caller;

		public string calleeDisplayName;
		public string callee;

		public string diversion;
		public string identity;

		public Dictionary<string, CGenericUser> genericUsers;

		public string callLogId;
		public DateTime timeStart;
		public DateTime timeStart1;
		public DateTime timeEnd;

		public bool updateUI;
		public bool canTransfer;

		/// <summary>
		/// Clears only the identifier and canTransfer; states, parties, times and genericUsers keep
		/// their values.
		/// </summary>
		public void reset()
		{
			mSessionId = null;
			canTransfer = false;
		}

		public void setSessionId(String sessionId)
		{
			mSessionId = sessionId;
		}

		public String getSessionId()
		{
			return mSessionId;
		}

		/// <summary>
		/// Returns the same string as getSessionId, not the int ccoId field.
		/// </summary>
		public String getCcoId()
		{
			return getSessionId();
		}

		public String ToString()
		{
			return string.Format("State : {0} - {1} - {2}", connectionState, connectionDirection, caller);
		}
	}

	/// <summary>
	/// Builds random keys from 29 characters: 19 lowercase consonants and the 10 digits.
	/// </summary>
	public class KeyGenerator
	{
		const int _defaultNumberOfCharacters = 8;
		const int _defaultExpireDays = 10;
		static readonly string _allowedCharacters = "bcdfghjklmnpqrstvxz0123456789";

		/// <summary>
		/// Picks each character independently with Random.Next(0, 29), which returns 0 to 28, so
		/// every index is valid. GenerateKey(8) yields strings like "k3b9x0zq", and a count of 0 or
		/// less yields an empty string.
		/// </summary>
		public static string GenerateKey(int numberOfCharacters)
		{
			var allowedCharCount = _allowedCharacters.Length;
			var rng = new Random();
			var sb = new System.Text.StringBuilder();
			for (var i = 0; i < numberOfCharacters; i++)
			{
				sb.Append(_allowedCharacters.Substring(rng.Next(0, allowedCharCount), 1));
			}

			return sb.ToString();
		}
	}
}
