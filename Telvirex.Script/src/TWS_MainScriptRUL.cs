/*
 * Decides how a call ringing on a user's device is forwarded, then forwards it. StartScript fills
 * per-call fields from a parameter string and, when given, a call object. It loads the user's
 * contact and settings, stops for media-device callers and for forwards that loop back, and then
 * tries matching rules, first waiting out a no-answer delay or checking busy state where the rule
 * asks for it. A rule with an announcement sends the call through a media channel, which plays the
 * file and then hangs up, starts the mail script or consult-transfers the call. Failed transfers
 * go through state checks, reconnects and a fallback number. Most methods read the per-call
 * fields, so StartScript's setup must run first, and the media-device number cache is static and
 * shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvirex.Script
{
	/// <summary>
	/// One instance carries the state of one call through StartScript and the helpers it calls. It
	/// derives from MarshalByRefObject, so a host in another application domain reaches it through
	/// a proxy rather than a copy.
	/// </summary>
	public class TWS_MainScriptRUL : MarshalByRefObject
	{
		/// <summary>
		/// Set in the constructor and returned unchanged by getVersion.
		/// </summary>
		private string _version;
		/// <summary>
		/// The public call fields below hold the call data as last parsed. Later parse steps
		/// overwrite earlier ones, so the order of calls in StartScript decides which source wins.
		/// </summary>
		public string _device;
		public string CcoId;
		public string _state;
		public string _cnDir;
		public string ConnectionId;
		public string _callLogId;
		/// <summary>
		/// Read from the parameter string and then used as the index into the call object's
		/// connections, so the string must supply it before the object is read.
		/// </summary>
		private int _connectionIndex;
		/// <summary>
		/// Caller number, taken from the first user's display value on the call object or from the
		/// raw text in the parameter string. Rule lookups, the media-device check and every trace
		/// prefix use it.
		/// </summary>
		public string _callerNber;
		public string _callerNberGuid;
		/// <summary>
		/// Number of the party that diverted the call to this device. It goes to rule lookups and
		/// the circular check, and stays null when neither source supplies it.
		/// </summary>
		public string _contactNberWhoDivert;
		public string _contactNberWhoDivertGuid;
		public string _userGuid;
		/// <summary>
		/// Cached token for toolkit calls. GetToken fills it only while it is still blank.
		/// </summary>
		private string _token;
		/// <summary>
		/// When true, and the user may divert directly, a rule's announcement is skipped and the
		/// call is diverted straight away.
		/// </summary>
		private bool _skipMedia;
		/// <summary>
		/// The user's contact record. DivertCall, QueryCCosByDevice, NormalizeNumber and
		/// LoadDeviceProtocols read it without a null check, so they may run only after StartScript
		/// has found it.
		/// </summary>
		private DorsaLix.CContact _contact;
		/// <summary>
		/// INTERNAL or EXTERNAL, as the dialing plan judges the caller. It takes part in rule
		/// lookups and in the caller prefix choice for the media channel.
		/// </summary>
		private RaldaNo.ENumMapNumberType _numberType;
		private string _domainGuid;
		/// <summary>
		/// Moment used for the rule lookup. DectectCircularForward reuses it, so every hop in the
		/// chain is judged at the same time as the first rule.
		/// </summary>
		private DateTime _ruleTime;
		/// <summary>
		/// Media channel session taken in PlayAnnouncementAndForward. Every later play, transfer,
		/// reconnect and clear works on it.
		/// </summary>
		private string _sessionId;
		/// <summary>
		/// Device number of the media channel that the call is diverted to. When non-empty,
		/// ConsultationTransfer and ConsultationTransferEstablished go on to inspect connections
		/// and transfer, instead of returning only the consultation result.
		/// </summary>
		private string _mediaDeviceNumber;
		private string _applicationGuid;
		private bool _transferOnInitiated;
		private bool _acceptFromAnyDevice;
		private bool _prefixExternalCaller;
		private string _fallbackNumber;
		/// <summary>
		/// Number of transfer attempts CallFallbackNumber makes. It defaults to 2 and StartScript
		/// replaces it with the user's parameter.
		/// </summary>
		private int _fallbackRetries;
		/// <summary>
		/// Hop limit for DectectCircularForward; it defaults to 2.
		/// </summary>
		private int _circularForwardDepth;
		/// <summary>
		/// Holds seconds after construction. StartScript stores it as milliseconds, so the default
		/// 15 becomes 15000.
		/// </summary>
		private int _noAnswerDelay;
		private string _voiceMailPrefix;
		private RaldaNo.EVoiceMailType _voiceMailType;
		private RaldaNo.EProtocol _protocol;
		private RaldaNo.EMediaProtocol _mediaProtocol;
		/// <summary>
		/// DeleteTemporaryFiles waits for this flag before deleting anything.
		/// </summary>
		private bool _playFinished;
		/// <summary>
		/// Temporary media paths that DeleteTemporaryFiles removes unless a path equals _keptFile.
		/// </summary>
		private string _firstTempFile;
		private string _secondTempFile;
		private string _thirdTempFile;
		private string _keptFile;
		/// <summary>
		/// Media-device numbers per domain guid, shared by every instance and thread. Each read and
		/// write locks the dictionary itself.
		/// </summary>
		private static Dictionary<string, List<string>> _mediaDeviceNumbers;
		/// <summary>
		/// Starts true. IsDirectDivertAllowed replaces it with the user's parameter and passes the
		/// current value as the default.
		/// </summary>
		private bool _directDivertAllowed;

		/// <summary>
		/// Reads the user's setting for this application on every call, with the field as the
		/// fallback, and stores the answer back. StartScript calls it only for rules that carry an
		/// announcement file.
		/// </summary>
		private bool IsDirectDivertAllowed()
		{
			_directDivertAllowed = TWS_Context.CContext.Controllers.Parameters.GetValue(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(144), _directDivertAllowed, _userGuid, _applicationGuid);
			return _directDivertAllowed;
		}

		/// <summary>
		/// Sets the defaults that StartScript later passes as fallbacks to the parameter store: two
		/// fallback attempts, a chain depth of two and a 15-second no-answer delay. The shared
		/// cache is created only when it does not exist yet.
		/// </summary>
		public TWS_MainScriptRUL()
		{
			_version = M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(178);
			_fallbackNumber = M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(192);
			_fallbackRetries = 2;
			_circularForwardDepth = 2;
			_noAnswerDelay = 15;
			_voiceMailPrefix = M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(198);
			_directDivertAllowed = true;
			if (_mediaDeviceNumbers == null)
			{
				_mediaDeviceNumbers = new Dictionary<string, List<string>>();
			}
		}

		/// <summary>
		/// Copies call data from one connection of a call object into the fields and traces each
		/// value. connIndex must be a valid index into m_Connections, or the array access throws.
		/// Fields that this connection does not supply keep the values the parameter string set,
		/// because StartScript parses the string first.
		/// </summary>
		public void ScriptGetParameters(int connIndex, Telvirex.TWS.GenericClass.CGenericCCo cco)
		{
			CcoId = cco.m_ccoId;
			_state = cco.m_ccoState.ToString();
			_device = cco.m_Connections[connIndex].m_deviceNumber;
			_cnDir = cco.m_Connections[connIndex].m_connectionDirection.ToString();
			ConnectionId = cco.m_Connections[connIndex].m_connectionId;
			// The caller number is taken only when the user array is non-null and non-empty, and
			// only from its first entry.
			if (cco.m_Connections[connIndex].m_Users != null && cco.m_Connections[connIndex].m_Users.Length != 0)
			{
				_callerNber = cco.m_Connections[connIndex].m_Users[0].m_UserDisplay;
			}
			// The diverting party is read only when the user array and the last redirected user
			// are both present; otherwise the earlier value stays.
			if (cco.m_Connections[connIndex].m_Users != null && !(cco.m_Connections[connIndex].genericLastRedirectedUser == null))
			{
				_contactNberWhoDivert = cco.m_Connections[connIndex].genericLastRedirectedUser.m_UserDisplay;
			}
			_userGuid = cco.m_Connections[connIndex].m_userGuid;
			_domainGuid = cco.m_Connections[connIndex].m_domainGuid;
			// One trace line per field follows, each built from a looked-up template; none of them
			// changes state.
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(208), new object[]
			{
				CcoId
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(230), new object[]
			{
				_device
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(260), new object[]
			{
				_state
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(288), new object[]
			{
				_cnDir
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(316), new object[]
			{
				_callerNber
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(342), new object[]
			{
				_contactNberWhoDivert
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(370), new object[]
			{
				_userGuid
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(404), new object[]
			{
				_domainGuid
			});
		}

		/// <summary>
		/// Parses the delimited parameter string into the call fields. Each item is tested against
		/// a fixed series of markers by substring search, and the first marker found decides the
		/// field, so an item that contains two markers goes to the earlier one. The value is the
		/// second piece after a split on a second separator: an item with a marker but no separator
		/// throws IndexOutOfRangeException, and text after a further separator is dropped. Items
		/// with no marker are ignored.
		/// </summary>
		public void ScriptGetParameters(string parameters)
		{
			string parameter;
			string[] keyValue;
			// Split with a char array treats each character of the separator text as its own
			// delimiter, so a separator of several characters cuts on any one of them.
			string[] parameterList = parameters.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(442).ToCharArray());
			TWS_Logger.ClTrace.WriteLine("");
			for (int i = 0; i < parameterList.Length; i++)
			{
				parameter = parameterList[i];
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(448)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_callLogId = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(476)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					ConnectionId = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(488)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_device = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(504)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_state = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(518)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					CcoId = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(526)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_cnDir = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(540)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_callerNberGuid = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(562)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_callerNber = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(576)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_contactNberWhoDivertGuid = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(598)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_contactNberWhoDivert = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(612)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_userGuid = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(632)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					_domainGuid = keyValue[1];
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(656)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					// Convert.ToInt32 throws FormatException on text that is not a number. The
					// value later indexes the call object's connections.
					_connectionIndex = Convert.ToInt32(keyValue[1]);
					continue;
				}
				if (parameter.IndexOf(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(678)) >= 0)
				{
					keyValue = parameter.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(470).ToCharArray());
					// Convert.ToBoolean accepts only "True" or "False" in any letter case and
					// throws FormatException for other text.
					_skipMedia = Convert.ToBoolean(keyValue[1]);
					continue;
				}
			}
			// Traces every field, including those the string did not supply, which show their
			// earlier or default values.
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(208), new object[]
			{
				CcoId
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(696), new object[]
			{
				ConnectionId
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(722), new object[]
			{
				_callLogId
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(230), new object[]
			{
				_device
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(260), new object[]
			{
				_state
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(288), new object[]
			{
				_cnDir
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(316), new object[]
			{
				_callerNber
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(342), new object[]
			{
				_contactNberWhoDivert
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(370), new object[]
			{
				_userGuid
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(404), new object[]
			{
				_domainGuid
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(758), new object[]
			{
				_connectionIndex
			});
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(792), new object[]
			{
				_skipMedia
			});
		}

		/// <summary>
		/// All media and toolkit calls go through this accessor, which returns the services held by
		/// the shared service context.
		/// </summary>
		private TWS_Context.CServices GetServices()
		{
			return TWS_ContextSvc.CContextSvc.Services;
		}

		public string getVersion()
		{
			return _version;
		}

		/// <summary>
		/// Media device events are only answered with an empty trace line; no state changes.
		/// </summary>
		public void onMediaDeviceEvent(object objEvent)
		{
			TWS_Logger.ClTrace.WriteLine("");
		}

		/// <summary>
		/// Fetches the user's token lazily and caches it. Nothing is fetched while _userGuid is
		/// blank. A failed lookup is logged and swallowed, so the result may be null, and the next
		/// call tries again because the field is still blank.
		/// </summary>
		private string GetToken()
		{
			try
			{
				if (string.IsNullOrWhiteSpace(_token) && !string.IsNullOrWhiteSpace(_userGuid))
				{
					_token = TWS_Context.CContext.Controllers.Tokens.GetTokenByUser(_userGuid).Guid;
				}
			}
			catch (Exception ex)
			{
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(824), new object[]
				{
					ex.Message
				});
			}
			return _token;
		}

		/// <summary>
		/// Tells whether number is in the domain's cached media-device list. The domainGuid
		/// argument must only parse as a Guid; a malformed one throws FormatException inside the
		/// try, and the answer is false. The list itself is kept under the _domainGuid field. When
		/// that list is missing or empty, a task loads it and the caller waits up to 500 ms, but
		/// found is already false by then, so the first lookup for a domain answers false and later
		/// lookups use the loaded numbers.
		/// </summary>
		private bool IsMediaDeviceNumber(string domainGuid, string number)
		{
			bool found = false;
			bool listEmpty = false;
			try
			{
				new Guid(domainGuid);
				if (_mediaDeviceNumbers == null)
				{
					_mediaDeviceNumbers = new Dictionary<string, List<string>>();
				}
				// The dictionary is shared across instances, so the key check, the insert and the
				// read all happen under its own lock. LoadMediaDeviceNumbers takes the same lock
				// before appending.
				lock (_mediaDeviceNumbers)
				{
					if (!_mediaDeviceNumbers.ContainsKey(_domainGuid))
					{
						_mediaDeviceNumbers.Add(_domainGuid, new List<string>());
					}
					if (_mediaDeviceNumbers[_domainGuid] == null || _mediaDeviceNumbers[_domainGuid].Count == 0)
					{
						listEmpty = true;
					}
					else
					{
						found = _mediaDeviceNumbers[_domainGuid].Contains(number);
					}
				}
				if (listEmpty)
				{
					// The task gets the domain as its state object. Wait(500) returns after half a
					// second whether or not loading has finished, and the task keeps running in
					// the background.
					System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(LoadMediaDeviceNumbers, _domainGuid);
					task.Start();
					task.Wait(500);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a bad guid, is only logged, and the method answers false.
				TWS_Logger.CLogger.Error(ex);
			}
			return found;
		}

		/// <summary>
		/// Entry point for one call. It parses the string, and when obj is a call object it also
		/// reads that object; it then loads the contact and settings and picks and carries out a
		/// rule. Callers who are unauthorized or unknown, callers that are media devices, and
		/// circular forwards end early with no divert. Exceptions are logged to the event log and
		/// the trace and never rethrown. The closing trace lines run on every path except the early
		/// returns.
		/// </summary>
		public void StartScript(string parameters, object obj)
		{
			Telvirex.TWS.GenericClass.CGenericCCo cco = null;
			bool forward = false;
			bool? busy = null;
			bool circular = false;
			long startTicks;
			long nowTicks;
			DorsaLix.CRule cRule = null;
			Telvirex.TWS.GenericClass.CGenericCCo[] ccos;
			// Guids of busy rules found not to apply. Every pass of the rule loop passes them to
			// the lookup, so it returns another candidate.
			List<string> excludedRules = new List<string>();
			TWS_Logger.ClTrace.WriteLine("");
			if (obj is Telvirex.TWS.GenericClass.CGenericCCo)
			{
				cco = (Telvirex.TWS.GenericClass.CGenericCCo)obj;
			}
			try
			{
				// Both branches parse the string first. With a call object, its connection at the
				// parsed index then overwrites device, state, direction, connection id, caller,
				// diverter, user and domain.
				if (cco == null)
				{
					ScriptGetParameters(parameters);
				}
				else
				{
					ScriptGetParameters(parameters);
					ScriptGetParameters(_connectionIndex, cco);
				}
				// The last separated item must be the start time in ticks. Text that is not a
				// valid Int64 throws, and the call is abandoned through the outer catch; the value
				// itself is only used for traces.
				string[] parameterList = parameters.Split(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(442).ToCharArray());
				startTicks = Convert.ToInt64(parameterList[parameterList.Length - 1]);
				_applicationGuid = RaldaNo.CTwsApplicationsGuids.Parse(RaldaNo.CTwsApplicationsGuids.RUL);
				// The contact is loaded only for users authorized to this application. For any
				// other user _contact stays null and the next check ends the script.
				if (TWS_Context.CContext.Controllers.Authorizations.IsUserAuthorizedToRULApplication(_userGuid))
				{
					_contact = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().FirstOrDefault((DorsaLix.CContact contact) => contact.Guid == _userGuid);
				}
				if (_contact == null)
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(888));
					return;
				}
				// Each setting below is read for the user and this application, with the current
				// field as its default. The total time of the eight reads is traced.
				DateTime now = DateTime.Now;
				_transferOnInitiated = TWS_Context.CContext.Controllers.Parameters.GetValue(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(980), _transferOnInitiated, _userGuid, _applicationGuid);
				_fallbackNumber = TWS_Context.CContext.Controllers.Parameters.GetValue(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1024), _fallbackNumber, _userGuid, _applicationGuid);
				_fallbackRetries = TWS_Context.CContext.Controllers.Parameters.GetValue(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1058), _fallbackRetries, _userGuid, _applicationGuid);
				_circularForwardDepth = TWS_Context.CContext.Controllers.Parameters.GetValue(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1110), _circularForwardDepth, _userGuid, _applicationGuid);
				// The parameter holds seconds, and the field stores milliseconds from here on: the
				// default 15 becomes 15000.
				_noAnswerDelay = 1000 * TWS_Context.CContext.Controllers.Parameters.GetValue(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1140), _noAnswerDelay, _userGuid, _applicationGuid);
				_voiceMailPrefix = TWS_Context.CContext.Controllers.Parameters.GetValue(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1174), _voiceMailPrefix, _userGuid, _applicationGuid);
				_acceptFromAnyDevice = TWS_Context.CContext.Controllers.Parameters.GetValue(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1218), _acceptFromAnyDevice, _userGuid, _applicationGuid);
				_prefixExternalCaller = TWS_Context.CContext.Controllers.Parameters.GetValue(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1258), _prefixExternalCaller, _userGuid, _applicationGuid);
				TimeSpan timeSpan = DateTime.Now - now;
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1302) + timeSpan.TotalSeconds.ToString() + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1354));
				// Only internal callers are checked against media devices. The type also goes into
				// rule lookups and into the prefix choice in PlayAnnouncementAndForward.
				if (TWS_Context.CContext.Controllers.DialingPlan.IsNumberExternal(_domainGuid, _callerNber))
				{
					_numberType = RaldaNo.ENumMapNumberType.EXTERNAL;
				}
				else
				{
					_numberType = RaldaNo.ENumMapNumberType.INTERNAL;
				}
				if (_numberType == RaldaNo.ENumMapNumberType.INTERNAL)
				{
					try
					{
						// An internal caller that is one of the domain's media-device numbers gets
						// no forwarding. A failure in this check is logged, and the script goes on
						// as if the caller were not a media device.
						if (IsMediaDeviceNumber(_domainGuid, _callerNber))
						{
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1362));
							return;
						}
					}
					catch (Exception ex)
					{
						TWS_Logger.ClTraceEvt.WriteEvt(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1464), System.Diagnostics.EventLogEntryType.Error, new object[]
						{
							ex.Message,
							ex.Source,
							ex.StackTrace,
							_device
						});
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1616), new object[]
						{
							ex.Message,
							ex.Source,
							ex.StackTrace,
							_device
						});
					}
				}
				// Rule loop. busy is reset to null on each pass and only busy-type rules set it,
				// so any other outcome ends the loop after one pass. A busy rule whose device is
				// free sets busy to false, joins excludedRules and triggers another lookup.
				// Example: a busy rule and a no-answer rule both match and the device is free, so
				// the first pass excludes the busy rule and the second pass runs the no-answer
				// wait.
				do
				{
					busy = null;
					_ruleTime = DateTime.Now;
					DorsaLix.CResult<DorsaLix.CRule> cResult = TWS_Context.CContext.Controllers.Rules.FindTheRuleForRULScript(_userGuid, _ruleTime, _callerNber, _contactNberWhoDivert, _numberType, excludedRules.ToArray());
					// cRule is replaced only when the lookup returns a result object; a null
					// result object keeps the rule from the previous pass.
					if (cResult != null)
					{
						cRule = cResult.Result;
					}
					// Traces the milliseconds elapsed since the start ticks given in the parameter
					// string.
					nowTicks = DateTime.Now.Ticks;
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1766), new object[]
					{
						new TimeSpan(nowTicks - startTicks).TotalMilliseconds
					});
					if (cRule != null)
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1806), new object[]
						{
							cRule.Name,
							_callerNber,
							cRule.ForwardNumber
						});
					}
					if (cRule != null)
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1926), new object[]
						{
							_device,
							_callerNber,
							_contactNberWhoDivert,
							_circularForwardDepth
						});
						DateTime circularStart = DateTime.Now;
						// Follows the chain of forwarding rules that starts at this device. If it
						// leads back here, the call is left alone and the script returns with no
						// divert.
						circular = DectectCircularForward(_device, _callerNber, _contactNberWhoDivert);
						TimeSpan circularDuration = DateTime.Now - circularStart;
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2110) + circularDuration.TotalSeconds.ToString() + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(1354));
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2184), new object[]
						{
							_device,
							circular
						});
						if (circular)
						{
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2300), new object[]
							{
								_device
							});
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2424));
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2526));
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2424));
							return;
						}
						// Traces the forward type that the switch below acts on.
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2628), new object[]
						{
							_device,
							cRule.ForwardType.ToString()
						});
						// Unconditional, weekly and calendar rules forward at once. No-answer
						// rules wait first, and busy rules inspect the device's other calls.
						switch (cRule.ForwardType)
						{
						case RaldaNo.EForwardType.INCONDITIONNAL:
						case RaldaNo.EForwardType.WEEKLY:
						case RaldaNo.EForwardType.EX_CALENDAR:
							forward = true;
							break;
						case RaldaNo.EForwardType.NOANSWER:
						case RaldaNo.EForwardType.WEEKLY_NOANSWER:
						case RaldaNo.EForwardType.EX_CALENDAR_NOANSWER:
						{
							// Set when the call stops ringing here for any reason other than the
							// timeout; that ends the wait without forwarding.
							bool callEnded = false;
							int[] delays;
							// The delay is cut into 3000 ms slices, and any remainder becomes the
							// last slice. Example: 10000 ms gives 3 full slices plus 1, so the
							// slices are 3000, 3000, 3000 and 1000. A zero delay gives no slices,
							// the loop below is skipped and nothing is forwarded.
							int stepCount = _noAnswerDelay / 3000;
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2714), new object[]
							{
								_noAnswerDelay
							});
							if (_noAnswerDelay % 3000 != 0)
							{
								stepCount++;
							}
							delays = new int[stepCount];
							if (stepCount > 0)
							{
								for (int k = 0; k < stepCount - 1; k++)
								{
									delays[k] = 3000;
								}
								if (_noAnswerDelay % 3000 != 0)
								{
									delays[stepCount - 1] = _noAnswerDelay % 3000;
								}
								else if (_noAnswerDelay != 0)
								{
									delays[stepCount - 1] = 3000;
								}
								else
								{
									delays[stepCount - 1] = 0;
								}
							}
							// After each slice the device's calls are queried again. Forwarding is
							// considered only once (step+1)*3000 reaches the delay: with 10000 ms
							// the products are 3000, 6000, 9000 and 12000, so only the fourth
							// check qualifies.
							for (int step = 0; delays != null && step < delays.Length; step++)
							{
								TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2850), new object[]
								{
									delays[step]
								});
								System.Threading.Thread.Sleep(delays[step]);
								TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2922), new object[]
								{
									_device,
									CcoId
								});
								// QueryCCosByDevice returns null when the device is not one of the
								// contact's devices. A null or empty answer is taken as the call
								// having ended.
								ccos = QueryCCosByDevice(_device);
								if (ccos != null && ccos.Length != 0)
								{
									for (int l = 0; l < ccos.Length; l++)
									{
										TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2994), new object[]
										{
											ccos[l].m_ccoState
										});
										// Forwards only if the call still rings, a connection
										// carries this call's connection id, and its first user's
										// public number equals the caller. The break that follows
										// leaves the call loop, so no later call object can mark
										// the call as ended.
										if ((step + 1) * 3000 >= _noAnswerDelay && ccos[l].m_ccoState == RaldaNo.ECCoState.RINGING && ccos[l].m_Connections != null && ccos[l].m_Connections.Length != 0)
										{
											foreach (Telvirex.TWS.GenericClass.CGenericConnection connection in ccos[l].m_Connections)
											{
												if (connection.m_connectionId == ConnectionId && connection.m_Users != null && connection.m_Users.Length != 0 && connection.m_Users[0].m_publicUserNumber == _callerNber)
												{
													TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(3070));
													forward = true;
													break;
												}
											}
											if (forward)
											{
												break;
											}
										}
										// An idle call object means the call has gone, so the wait
										// stops without forwarding.
										if (ccos[l].m_ccoState == RaldaNo.ECCoState.IDLE)
										{
											callEnded = true;
											TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(3130));
											break;
										}
										// Even a call that still rings ends the wait when this
										// call's own connection has reached one of the states
										// listed below.
										if (ccos[l].m_Connections != null && ccos[l].m_Connections.Length != 0)
										{
											foreach (Telvirex.TWS.GenericClass.CGenericConnection connection in ccos[l].m_Connections)
											{
												// This call's connection in one of the listed states
												// sets callEnded and stops the wait without
												// forwarding. Any other state keeps the wait going.
												if (connection.m_connectionId == ConnectionId && (connection.m_currentState == RaldaNo.EConnectionState.E_CC_DISCONNECTED || connection.m_currentState == RaldaNo.EConnectionState.CONNECTED || connection.m_currentState == RaldaNo.EConnectionState.E_CC_WAITING_RECONNECT || connection.m_currentState == RaldaNo.EConnectionState.E_CC_WAITING_TRANSFER || connection.m_currentState == RaldaNo.EConnectionState.E_CC_TRANSFERRED || connection.m_currentState == RaldaNo.EConnectionState.E_CC_NETWORK_REACHED))
												{
													callEnded = true;
													TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(3240));
													break;
												}
											}
										}
										TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(3362));
									}
									// Either outcome ends the wait; otherwise the next slice
									// starts.
									if (forward || callEnded)
									{
										break;
									}
									continue;
								}
								// Reached when the device query returned nothing.
								callEnded = true;
								TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(3464));
								break;
							}
							break;
						}
						case RaldaNo.EForwardType.BUSY:
						case RaldaNo.EForwardType.WEEKLY_BUSY:
						case RaldaNo.EForwardType.EX_CALENDAR_BUSY:
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2922), new object[]
							{
								_device,
								CcoId
							});
							// The device counts as busy only if it has at least two call objects,
							// this call's object is ringing and some call object is active or
							// held.
							ccos = QueryCCosByDevice(_device);
							if (ccos != null && ccos.Length >= 2)
							{
								if (ccos.Any((Telvirex.TWS.GenericClass.CGenericCCo x) => x.m_ccoId == CcoId && x.m_ccoState == RaldaNo.ECCoState.RINGING))
								{
									if (ccos.Any((Telvirex.TWS.GenericClass.CGenericCCo c) => c.m_ccoState == RaldaNo.ECCoState.ACTIVE || c.m_ccoState == RaldaNo.ECCoState.HELD))
									{
										TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(3600));
										busy = true;
										forward = true;
										// This break leaves the switch, so the busy trace below
										// runs only on the not-busy path.
										break;
									}
								}
								busy = false;
							}
							else
							{
								busy = false;
							}
							// busy has a value here because both branches above assign it. A free
							// device puts this rule on the exclusion list for the next pass.
							if (!busy.Value)
							{
								excludedRules.Add(cRule.Guid);
							}
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(3706) + busy.Value.ToString());
							break;
						}
						if (forward)
						{
							// The announcement route runs when the rule names a media file, unless
							// the user may divert directly and also asked to skip media.
							// isVoiceMail compares the forward number with the name of the
							// VOICEMAIL value, ignoring case.
							if (!string.IsNullOrWhiteSpace(cRule.ForwardMediaFileGuid) && (!IsDirectDivertAllowed() || !_skipMedia))
							{
								bool isVoiceMail = cRule.ForwardNumber.ToLower() == RaldaNo.ETWSGlobalName.VOICEMAIL.ToString().ToLower();
								int result = PlayAnnouncementAndForward(cRule, parameters, isVoiceMail);
								// Any negative result from the announcement route falls back to a
								// plain divert of the original connection to the rule's forward
								// number. Enum.GetName returns null for a code with no name, and
								// the try guards only the trace.
								if (result < 0)
								{
									try
									{
										TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(3854), new object[]
										{
											Enum.GetName(typeof(RaldaNo.EError), result)
										});
									}
									catch (Exception logException)
									{
										TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(3934), new object[]
										{
											logException.Message
										});
									}
									DivertCall(ConnectionId, _device, cRule.ForwardNumber);
								}
							}
							else
							{
								// Rules without a media file, and cases where skipping applies,
								// divert the original connection directly.
								DivertCall(ConnectionId, _device, cRule.ForwardNumber);
							}
						}
					}
					else
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4004));
					}
				}
				while (!forward && busy.HasValue && !busy.Value);
			}
			catch (Exception ex)
			{
				// Errors from anywhere in the script go to both the event log and the trace;
				// nothing is rethrown.
				TWS_Logger.ClTraceEvt.WriteEvt(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4068), System.Diagnostics.EventLogEntryType.Error, new object[]
				{
					ex.Message,
					ex.Source,
					ex.StackTrace,
					_device
				});
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4152), new object[]
				{
					ex.Message,
					ex.Source,
					ex.StackTrace,
					_device
				});
			}
			// Closing trace lines for the paths that leave the try normally or through the catch.
			// The early returns above skip them.
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2424));
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2526));
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(2424));
			TWS_Logger.ClTrace.WriteLine("");
		}

		/// <summary>
		/// Diverts the call to a free media channel, plays the rule's announcement there, and then
		/// hands the call on. It returns 1 once the hand-off has been started, whatever that step
		/// reports. A negative code makes StartScript fall back to a plain divert: -251 when voice
		/// mail is wanted but there is neither a mail contact nor a prefix; -4 with no free
		/// channel; -1 for a missed connection, a failed voice event or an exception; -1000 for a
		/// failed music event; and the service's own code when accepting, diverting or answering
		/// fails.
		/// </summary>
		private int PlayAnnouncementAndForward(DorsaLix.CRule rule, string parameters, bool isVoiceMail)
		{
			int result = 0;
			DorsaLix.CContact mailContact = null;
			string malUserGuid = string.Empty;
			try
			{
				// Runs only when the rule wants voice mail but its number is not the voice-mail
				// name. If the user is among those authorized to the MAL application, their
				// contact becomes the mail contact that later gets the call through the mail
				// script.
				if (!isVoiceMail && rule.ForwardToVoiceMail)
				{
					List<string> malUsers = new List<string>(TWS_Context.CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(RaldaNo.CTwsApplicationsGuids.MAL, RaldaNo.EGuidType.APP_GUID));
					if (malUsers != null && malUsers.Count > 0)
					{
						malUserGuid = malUsers.Find((string guid) => guid == _userGuid);
					}
					// Find returns null when the user is absent, so this test covers that case as
					// well as the initial empty string.
					if (malUserGuid != null && malUserGuid != string.Empty)
					{
						mailContact = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().FirstOrDefault((DorsaLix.CContact contact) => contact.Guid == _userGuid);
					}
					// Without a mail contact, the prefix is the only way to reach voice mail, so
					// its absence ends the route before the call is touched.
					if (mailContact == null && string.IsNullOrEmpty(_voiceMailPrefix))
					{
						return -251;
					}
				}
				string mediaPath = string.Empty;
				string forwardNumber = string.Empty;
				// When the stored path no longer exists on disk, the media info is fetched again.
				// A null answer or null result keeps the old record, so the path may still be
				// missing. The refreshed record replaces the rule's own, and later duration and
				// type checks read it.
				if (!string.IsNullOrEmpty(rule.ForwardMediaFileGuid) && rule.ForwardMediaFile != null)
				{
					if (!System.IO.File.Exists(rule.ForwardMediaFile.Path))
					{
						rule.ForwardMediaFile = TWS_Context.CContext.Controllers.MediaFiles.GetMediaInfo(rule.ForwardMediaFileGuid)?.Result ?? rule.ForwardMediaFile;
					}
					mediaPath = rule.ForwardMediaFile.Path;
				}
				// The official forward number is worked out from the rule's person, number, phone
				// type and voice-mail flag. A THIS_CALLER target then becomes the user's actual
				// outgoing number.
				forwardNumber = TWS_Context.CContext.Controllers.Rules.GetOfficialForwardNumber(_userGuid, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber, rule.ForwardPhoneType, rule.ForwardToVoiceMail);
				if (forwardNumber == RaldaNo.ETWSGlobalName.THIS_CALLER.ToString())
				{
					forwardNumber = TWS_Context.CContext.Controllers.User.GetActualOutNumber(_userGuid);
				}
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4234), new object[]
				{
					mediaPath,
					forwardNumber
				});
				// Requests a free channel session for the domain. Without one the method returns
				// -4 before the call is touched.
				_sessionId = GetServices().Media(_domainGuid).TWS_GetFreeChannelSessionId(_domainGuid, M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4302));
				if (_sessionId != null && _sessionId != string.Empty)
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4320), new object[]
					{
						_sessionId
					});
					// The channel's device number is stored in the field. From then on
					// ConsultationTransfer goes through its connection checks.
					_mediaDeviceNumber = GetServices().Media(_domainGuid).TWS_GetDeviceNumberToCall(_sessionId);
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4418), new object[]
					{
						_mediaDeviceNumber
					});
					// Tells the channel which call to accept. The caller number gets a fixed
					// prefix when the option is on and the caller is external, and this device is
					// named unless any device is accepted, in which case an empty device is
					// passed.
					result = GetServices().Media(_domainGuid).TWS_AcceptCallFrom(_sessionId, (_prefixExternalCaller && _numberType == RaldaNo.ENumMapNumberType.EXTERNAL) ? (M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4488) + _callerNber) : _callerNber, _acceptFromAnyDevice ? "" : _device);
					if (result < 0)
					{
						return result;
					}
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4494), new object[]
					{
						_device,
						_mediaDeviceNumber
					});
					// Diverts the original connection to the channel's device. DivertCall refuses
					// devices the contact does not own and returns -1.
					result = DivertCall(ConnectionId, _device, _mediaDeviceNumber);
					if (result < 0)
					{
						return result;
					}
					System.Threading.Thread.Sleep(1000);
					// After a one-second pause, waits up to 10 s for the channel to report
					// CONNECTED. No events, or a failed first event, give -1.
					Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] callEvents = GetServices().Media(_domainGuid).TWS_WaitForACallEvent(_sessionId, RaldaNo.EConnectionState.CONNECTED, 10000);
					if (callEvents == null || callEvents.Length == 0 || !callEvents[0]._success)
					{
						result = -1;
						return result;
					}
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4592));
					// The channel answers the queued call and waits until it is established; this
					// must happen before anything can be played.
					result = GetServices().Media(_domainGuid).TWS_AnswerCallQueuedAndWaitForEstablished(_sessionId);
					if (result < 0)
					{
						return result;
					}
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4684), new object[]
					{
						mediaPath
					});
					int playResult = GetServices().Media(_domainGuid).TWS_StartPlay(_sessionId, mediaPath);
					if (playResult >= 0)
					{
						// The media record's duration is compared with milliseconds below; a zero
						// duration is replaced by 30000.
						int duration = Convert.ToInt32(rule.ForwardMediaFile.Duration);
						duration = ((duration == 0) ? 30000 : duration);
						DateTime playStart = DateTime.Now;
						DateTime lastEvent = DateTime.Now;
						Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] voiceEvents = null;
						// Waits in 10-second slices for play to end. A failed timer event counts
						// as a quiet slice: it is discarded and lastEvent moves on. The loop stops
						// on a real event, or when the gap between playStart and lastEvent reaches
						// duration. Example: with 30000 and only timer events every 10 s, the
						// third timer makes the gap about 30 s, and the loop ends with voiceEvents
						// still null, which counts as normal completion.
						while (voiceEvents == null && (lastEvent - playStart).Duration().TotalMilliseconds < duration)
						{
							voiceEvents = GetServices().Media(_domainGuid).TWS_WaitForVoiceEvent(_sessionId, RaldaNo.EGenericVoiceEvent.ERROR, 10000);
							if (voiceEvents != null && voiceEvents.Length != 0 && !voiceEvents[0]._success && voiceEvents[0]._eventType == RaldaNo.EGenericMediaDeviceEventType.EGenericMediaDeviceEventType_Timer)
							{
								voiceEvents = null;
								lastEvent = DateTime.Now;
							}
							else if (voiceEvents == null || voiceEvents.Length == 0 || !voiceEvents[0]._success)
							{
								// A failed music event returns -1000; any other failed or empty
								// answer returns -1.
								if (voiceEvents != null && voiceEvents.Length != 0 && voiceEvents[0] != null && !voiceEvents[0]._success && voiceEvents[0]._eventType == RaldaNo.EGenericMediaDeviceEventType.EGenericMediaDeviceEventType_Music)
								{
									TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4730));
									result = -1000;
									return result;
								}
								result = -1;
								TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4878));
								return result;
							}
							else
							{
								// A successful event ends the loop, because voiceEvents is now
								// non-null.
								lastEvent = DateTime.Now;
							}
						}
						// A text-to-speech file, or a file that refers to another media record and
						// has a state, may be followed by the user's own default announcement for
						// that state.
						if (rule.ForwardMediaFile.MediaType == RaldaNo.EMediaTWSType.ASR_TTS || (!string.IsNullOrEmpty(rule.ForwardMediaFile.MediaReferenceGuid) && !string.IsNullOrEmpty(rule.ForwardMediaFile.State)))
						{
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5032));
							DorsaLix.CMediaFile referencedMedia = null;
							// For a referring file the referenced record is looked up. A failed
							// lookup is traced and leaves referencedMedia null, which skips the
							// follow-up unless the file itself is text-to-speech.
							if (rule.ForwardMediaFile.MediaType != RaldaNo.EMediaTWSType.ASR_TTS)
							{
								DorsaLix.CResult<DorsaLix.CMediaFile> mediaResult = TWS_Context.CContext.Controllers.MediaFiles.GetMediaInfo(rule.ForwardMediaFile.MediaReferenceGuid);
								if (mediaResult != null && mediaResult.Ok)
								{
									referencedMedia = mediaResult.Result;
								}
								else if (mediaResult != null)
								{
									TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5048), new object[]
									{
										_userGuid,
										mediaResult.ErrorMessage
									});
								}
							}
							if (rule.ForwardMediaFile.MediaType == RaldaNo.EMediaTWSType.ASR_TTS || (referencedMedia != null && referencedMedia.MediaType == RaldaNo.EMediaTWSType.ASR_TTS))
							{
								DorsaLix.CMediaFile defaultAnnouncement = null;
								DorsaLix.CResult<DorsaLix.CMediaFile> announcementResult = TWS_Context.CContext.Controllers.MediaFiles.GetDefaultTELVIREXAnnouncement(_userGuid, "", true);
								if (announcementResult != null && announcementResult.Ok)
								{
									defaultAnnouncement = announcementResult.Result;
								}
								else if (announcementResult != null)
								{
									TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5136), new object[]
									{
										_userGuid,
										announcementResult.ErrorMessage
									});
								}
								// The follow-up plays only when the rule's file is not itself the
								// default announcement, or when no default could be found.
								if (defaultAnnouncement == null || rule.ForwardMediaFile.Guid != defaultAnnouncement.Guid)
								{
									System.Threading.Thread.Sleep(500);
									DorsaLix.CMediaFile userAnnouncement = null;
									announcementResult = TWS_Context.CContext.Controllers.MediaFiles.GetDefaultUserTELVIREXAnnouncement(_userGuid, rule.ForwardMediaFile.State, true);
									if (announcementResult != null && announcementResult.Ok)
									{
										userAnnouncement = announcementResult.Result;
									}
									else if (announcementResult != null)
									{
										TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5246), new object[]
										{
											_userGuid,
											announcementResult.ErrorMessage
										});
									}
									if (userAnnouncement != null && !string.IsNullOrEmpty(userAnnouncement.Path))
									{
										mediaPath = userAnnouncement.Path;
										TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5364), new object[]
										{
											mediaPath
										});
										// After the follow-up starts and a one-second pause, any
										// start code other than the three listed leads to a wait
										// on voice events with no time limit. Only an event other
										// than a failed timer event ends the wait, and a failure
										// returns -1000 or -1 as above.
										int announcementPlayResult = GetServices().Media(_domainGuid).TWS_StartPlay(_sessionId, mediaPath);
										System.Threading.Thread.Sleep(1000);
										if (announcementPlayResult != -2010 && announcementPlayResult != -200 && announcementPlayResult != -4)
										{
											Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] announcementEvents = null;
											while (announcementEvents == null)
											{
												announcementEvents = GetServices().Media(_domainGuid).TWS_WaitForVoiceEvent(_sessionId, RaldaNo.EGenericVoiceEvent.ERROR, 10000);
												if (announcementEvents != null && announcementEvents.Length != 0 && !announcementEvents[0]._success && announcementEvents[0]._eventType == RaldaNo.EGenericMediaDeviceEventType.EGenericMediaDeviceEventType_Timer)
												{
													announcementEvents = null;
												}
												else if (announcementEvents == null || announcementEvents.Length == 0 || !announcementEvents[0]._success)
												{
													if (announcementEvents != null && announcementEvents.Length != 0 && announcementEvents[0] != null && !announcementEvents[0]._success && announcementEvents[0]._eventType == RaldaNo.EGenericMediaDeviceEventType.EGenericMediaDeviceEventType_Music)
													{
														result = -1000;
														TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4730));
														return result;
													}
													result = -1;
													TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(4878));
													return result;
												}
											}
										}
										else
										{
											TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5526), new object[]
											{
												_userGuid,
												announcementPlayResult
											});
										}
									}
									else
									{
										TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5642), new object[]
										{
											_userGuid
										});
									}
								}
								else
								{
									TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5748), new object[]
									{
										_userGuid
									});
								}
							}
						}
					}
					else
					{
						// A failed start of the main play is only traced after a pause; the
						// hand-off below still runs.
						System.Threading.Thread.Sleep(1000);
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5934), new object[]
						{
							Enum.GetName(typeof(RaldaNo.EError), playResult)
						});
					}
					// Hand-off. A voice-mail rule number clears the channel's active connection. A
					// rule not aimed at voice mail consult-transfers to the forward number with
					// recovery enabled. Voice mail without a mail contact transfers to the prefix
					// plus the contact's first device number. With a mail contact, the mail script
					// takes over the channel.
					if (isVoiceMail)
					{
						GetServices().Media(_domainGuid).TWS_ClearConnectionActive(_sessionId);
					}
					else if (!rule.ForwardToVoiceMail)
					{
						int transferResult = ConsultAndTransfer(_sessionId, forwardNumber, true);
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(5996), new object[]
						{
							_sessionId,
							forwardNumber,
							transferResult
						});
					}
					else if (mailContact == null)
					{
						if (!string.IsNullOrEmpty(_voiceMailPrefix))
						{
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6108));
							// If the contact has no usable first device, the prefix is not applied
							// and the official forward number from above is dialled.
							if (_contact != null && _contact.Devices.Count > 0 && _contact.Devices[0] != null)
							{
								forwardNumber = _voiceMailPrefix + _contact.Devices[0].Number;
							}
							int transferResult = ConsultAndTransfer(_sessionId, forwardNumber, true);
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6198), new object[]
							{
								_sessionId,
								forwardNumber,
								transferResult
							});
						}
					}
					else
					{
						System.Threading.Thread.Sleep(1000);
						// The mail script gets the original parameters with a separator and the
						// session id appended.
						parameters += M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6308);
						parameters += _sessionId;
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6322), new object[]
						{
							parameters
						});
						new TWS_MailServer().StartScript(parameters, GetServices().Media(_domainGuid));
					}
				}
				else
				{
					// Reached when no free channel session was found.
					return -4;
				}
				return 1;
			}
			catch (Exception ex)
			{
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6442), new object[]
				{
					ex.Message,
					ex.Source,
					ex.StackTrace
				});
				return -1;
			}
		}

		/// <summary>
		/// Consult-transfers the channel's call to the fallback number, up to _fallbackRetries
		/// times, until a transfer returns 0. After a failed transfer it inspects the channel's
		/// call to decide whether to reconnect, and on the last attempt it clears the channel with
		/// playGoodbye set. ConsultAndTransfer calls it with recovery enabled, and it calls
		/// ConsultAndTransfer with recovery disabled, which stops further recursion. An exception
		/// clears the channel without playGoodbye and returns the last result.
		/// </summary>
		private int CallFallbackNumber()
		{
			int result = -1;
			string number = string.Empty;
			Telvirex.TWS.GenericClass.CGenericCCo cco = null;
			try
			{
				// An empty configured number falls back to the same fixed default that the
				// constructor uses. Either number is normalized through the contact domain's
				// dialing plan.
				if (string.IsNullOrEmpty(_fallbackNumber))
				{
					number = NormalizeNumber(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(192));
				}
				else
				{
					number = NormalizeNumber(_fallbackNumber);
				}
				// result starts at -1, so at least one attempt runs when the retry count is
				// positive. A 0 result ends the loop, while a positive one skips cleanup and
				// leaves the end to the attempt count.
				for (int attempt = 0; result != 0 && attempt < _fallbackRetries; attempt++)
				{
					// With an empty number no transfer is tried, and result keeps its last value,
					// which leads straight to cleanup.
					if (!string.IsNullOrEmpty(number))
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6496), new object[]
						{
							number
						});
						result = ConsultAndTransfer(_sessionId, number, false);
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6540), new object[]
						{
							number,
							result
						});
					}
					if (result >= 0)
					{
						continue;
					}
					// Stays -1 until a clear runs; the last-attempt check below relies on that.
					int clearResult = -1;
					cco = GetServices().Media(_domainGuid).TWS_QueryCCo(_sessionId);
					// Recovery is looked at only when the channel's call has two or more
					// connections, or a single active one.
					if (cco != null && cco.m_Connections != null && (cco.m_Connections.Length >= 2 || (cco.m_Connections.Length == 1 && cco.m_Connections[0] != null && cco.m_ccoState == RaldaNo.ECCoState.ACTIVE)))
					{
						if (cco.m_Connections.Length >= 2)
						{
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6614), new object[]
							{
								cco.m_ccoState,
								cco.m_Connections[0].m_currentState,
								cco.m_Connections[1].m_currentState,
								cco.m_Connections.Length
							});
						}
						else
						{
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6782), new object[]
							{
								cco.m_ccoState,
								cco.m_Connections[0].m_currentState,
								cco.m_Connections.Length
							});
						}
						bool reconnect = false;
						bool connected = false;
						// Scans from the last connection down and stops at the first match. A
						// delivering or alerting leg asks for a reconnect, a connected leg also
						// sets connected, and a -29 transfer code together with a likely held
						// state asks for a reconnect as well.
						for (int index = cco.m_Connections.Length - 1; index >= 0; index--)
						{
							if (cco.m_Connections[index] != null)
							{
								if (cco.m_Connections[index].m_currentState == RaldaNo.EConnectionState.DELIVERING || cco.m_Connections[index].m_currentState == RaldaNo.EConnectionState.E_CC_ALERTING)
								{
									reconnect = true;
									break;
								}
							}
							if (cco.m_Connections[index] != null && cco.m_Connections[index].m_currentState == RaldaNo.EConnectionState.CONNECTED)
							{
								connected = (reconnect = true);
								break;
							}
							if (result == -29 && Telvirex.TWS.GenericClass.CGenericCCo.IsOnLikelyHeldState(cco))
							{
								Telvirex.TWS.GenericClass.CGenericCCo.GetIndexOfLikelyHeldConnection(cco);
								reconnect = true;
								break;
							}
						}
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6906), new object[]
						{
							reconnect,
							connected
						});
						// With a connected leg, up to three waits of 5 s for call events follow.
						// Each event's active connection updates the state, and no events count as
						// idle. If the last event shows more than one connection while the state
						// is INITIATED, the reconnect is cancelled. The waits stop as soon as the
						// state is no longer CONNECTED.
						if (connected)
						{
							RaldaNo.EConnectionState connectionState = RaldaNo.EConnectionState.CONNECTED;
							for (int wait = 0; wait < 3; wait++)
							{
								Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] events = GetServices().Media(_domainGuid).TWS_WaitForCallEvent(_sessionId, 5000);
								if (events != null && events.Length != 0)
								{
									for (int j = 0; j < events.Length; j++)
									{
										Telvirex.TWS.GenericClass.CGenericConnection activeConnection = Telvirex.TWS.GenericClass.CGenericCCo.GetActiveConnection(events[j]._cco);
										if (activeConnection != null)
										{
											connectionState = activeConnection.m_currentState;
										}
									}
								}
								else
								{
									connectionState = RaldaNo.EConnectionState.E_CC_IDLE;
								}
								TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7002), new object[]
								{
									connectionState
								});
								if (events != null && events.Length != 0 && events[events.Length - 1]._cco != null && events[events.Length - 1]._cco.m_Connections != null && events[events.Length - 1]._cco.m_Connections.Length > 1 && connectionState == RaldaNo.EConnectionState.INITIATED)
								{
									reconnect = false;
								}
								if (connectionState != RaldaNo.EConnectionState.CONNECTED)
								{
									break;
								}
							}
						}
						// A single active connection always sets reconnect, whatever the scan
						// found.
						if (cco.m_Connections.Length == 1 && cco.m_Connections[0] != null && cco.m_ccoState == RaldaNo.ECCoState.ACTIVE)
						{
							reconnect = true;
						}
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7058), new object[]
						{
							reconnect
						});
						if (reconnect)
						{
							// Only a call that is not a single active connection is reconnected
							// through the media service, waiting up to 4 s.
							if (cco.m_Connections.Length != 1 || cco.m_Connections[0] == null || cco.m_ccoState != RaldaNo.ECCoState.ACTIVE)
							{
								int reconnectResult = GetServices().Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(_sessionId, 4000);
								TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7104), new object[]
								{
									(RaldaNo.EError)reconnectResult
								});
								System.Threading.Thread.Sleep(500);
							}
							// On the last attempt the channel is cleared with playGoodbye set.
							if (attempt + 1 == _fallbackRetries)
							{
								clearResult = ClearConnectionActive(_sessionId, true);
							}
						}
					}
					else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7220), new object[]
						{
							cco.m_ccoState,
							cco.m_Connections[0].m_currentState
						});
					}
					// If no clear has run by the last attempt, one runs now, so the final attempt
					// always ends with a clear request.
					if (attempt + 1 == _fallbackRetries && clearResult == -1)
					{
						clearResult = ClearConnectionActive(_sessionId, true);
					}
					// Copying clearResult means an earlier attempt leaves -1 and the loop goes on,
					// while the last attempt leaves the clear's code. Example with two retries:
					// attempt 0 fails and result becomes -1; attempt 1 fails, clears, and its code
					// is returned.
					result = clearResult;
				}
			}
			catch (Exception ex)
			{
				// On an exception the session is cleared without playGoodbye before the error is
				// traced.
				ClearConnectionActive(_sessionId, false);
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6442), new object[]
				{
					ex.Message,
					ex.Source,
					ex.StackTrace
				});
			}
			return result;
		}

		/// <summary>
		/// Waits half a second and runs ConsultationTransfer with the user's transfer-on-initiated
		/// setting. If that fails and retryOnFailure is set, it inspects the channel's call to
		/// decide whether to reconnect and try the fallback number. It returns the transfer result,
		/// the fallback result when that path runs, or -1 after an exception; an exception also
		/// clears the session held in _sessionId.
		/// </summary>
		private int ConsultAndTransfer(string sessionId, string number, bool retryOnFailure)
		{
			try
			{
				System.Threading.Thread.Sleep(500);
				int result = ConsultationTransfer(sessionId, number, _transferOnInitiated);
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7304), new object[]
				{
					(RaldaNo.EError)result,
					retryOnFailure.ToString()
				});
				// The non-short-circuit & evaluates both sides; with two plain booleans the result
				// is the same as with &&.
				if (result < 0 & retryOnFailure)
				{
					Telvirex.TWS.GenericClass.CGenericCCo cco = GetServices().Media(_domainGuid).TWS_QueryCCo(sessionId);
					if (cco != null && cco.m_Connections != null)
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7370), new object[]
						{
							cco.m_Connections.Length,
							cco.m_ccoState
						});
					}
					// Recovery is considered only for a call with two or more connections, or a
					// single one that is active or held.
					if (cco != null && cco.m_Connections != null && (cco.m_Connections.Length >= 2 || (cco.m_Connections.Length == 1 && cco.m_Connections[0] != null && (cco.m_ccoState == RaldaNo.ECCoState.ACTIVE || cco.m_ccoState == RaldaNo.ECCoState.HELD))))
					{
						bool reconnect = false;
						// Scans from the last connection down and stops at the first leg that
						// matches. A delivering leg matches, and so does a delivered leg whose
						// reason is ANSWER. With one connection, a delivered or initiated leg
						// matches. With two or more, the listed pairings of delivered, connected,
						// idle, alerting and held legs match, including the -28 case where leg 1
						// is delivered while leg 0 is connected.
						for (int index = cco.m_Connections.Length - 1; index >= 0; index--)
						{
							bool found = false;
							if (cco.m_Connections[index] != null)
							{
								if (cco.m_Connections[index].m_currentState == RaldaNo.EConnectionState.DELIVERING || (cco.m_Connections[index].m_currentState == RaldaNo.EConnectionState.DELIVERED && cco.m_Connections[index].m_currentReason == RaldaNo.EStateReason.ANSWER))
								{
									found = true;
								}
								else if (cco.m_Connections.Length == 1 && (cco.m_Connections[index].m_currentState == RaldaNo.EConnectionState.DELIVERED || cco.m_Connections[index].m_currentState == RaldaNo.EConnectionState.INITIATED))
								{
									found = true;
								}
								else if ((cco.m_Connections.Length >= 2 && result == -28 && cco.m_Connections[index].m_currentState == RaldaNo.EConnectionState.DELIVERED && index == 1 && cco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CONNECTED) || (index == 0 && cco.m_Connections.Length >= 2 && cco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CONNECTED) || (cco.m_Connections.Length == 2 && cco.m_Connections[index].m_currentState == RaldaNo.EConnectionState.DELIVERED && ((index == 0 && cco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.E_CC_IDLE) || (index == 1 && (cco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.E_CC_ALERTING || cco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.E_CC_HELD)) || (index == 0 && (cco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.E_CC_ALERTING || cco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.E_CC_HELD)))))
								{
									found = true;
								}
								if (found)
								{
									TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7474));
									reconnect = true;
									break;
								}
							}
						}
						// On a match the call is reconnected unless it is a single active
						// connection. The new state is traced, and the fallback number then
						// decides the final result.
						if (reconnect)
						{
							if (cco.m_Connections.Length != 1 || cco.m_Connections[0] == null || cco.m_ccoState != RaldaNo.ECCoState.ACTIVE)
							{
								int reconnectResult = GetServices().Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(sessionId, 4000);
								TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7104), new object[]
								{
									(RaldaNo.EError)reconnectResult
								});
								System.Threading.Thread.Sleep(500);
							}
							// The call is queried again after the reconnect, only for tracing
							// before the fallback runs.
							cco = GetServices().Media(_domainGuid).TWS_QueryCCo(sessionId);
							if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2)
							{
								TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7514), new object[]
								{
									cco.m_ccoState,
									cco.m_Connections[0].m_currentState,
									cco.m_Connections[1].m_currentState
								});
							}
							else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
							{
								TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7220), new object[]
								{
									cco.m_ccoState,
									cco.m_Connections[0].m_currentState
								});
							}
							result = CallFallbackNumber();
						}
					}
					else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7220), new object[]
						{
							cco.m_ccoState,
							cco.m_Connections[0].m_currentState
						});
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				ClearConnectionActive(_sessionId, false);
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7642), new object[]
				{
					ex.Message,
					ex.Source,
					ex.StackTrace
				});
				TWS_Logger.ClTraceEvt.WriteEvt(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7642), System.Diagnostics.EventLogEntryType.Error, new object[]
				{
					ex.Message,
					ex.Source,
					ex.StackTrace
				});
				return -1;
			}
		}

		/// <summary>
		/// Places a consultation call from the channel to number and waits up to 15 s for delivery.
		/// When a media device number is set, it then completes the transfer by checking connection
		/// states. transferOnInitiated makes INITIATED, not CONNECTED, the state expected on the
		/// consulted leg. With no media device number the consultation code is returned as is.
		/// Otherwise the result starts at -5 and becomes the transfer outcome; it is 0 after
		/// clearing a sole remaining connection that differs from the starting one, or -29 when one
		/// connection is left after transferring.
		/// </summary>
		private int ConsultationTransfer(string sessionId, string number, bool transferOnInitiated = false)
		{
			RaldaNo.EConnectionState expectedState = (transferOnInitiated ? RaldaNo.EConnectionState.INITIATED : RaldaNo.EConnectionState.CONNECTED);
			RaldaNo.ECCoState deviceState = RaldaNo.ECCoState.IDLE;
			int result = 0;
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7700), new object[]
			{
				sessionId,
				number
			});
			// A snapshot taken before the consultation call, so that the first connection's id can
			// be compared afterwards.
			Telvirex.TWS.GenericClass.CGenericCCo initialCco = GetServices().Media(_domainGuid).TWS_QueryCCo(sessionId);
			result = GetServices().Media(_domainGuid).TWS_ConsultationCallActiveAndWaitForDelivered(sessionId, number, 15000);
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7730), new object[]
			{
				sessionId,
				number,
				((RaldaNo.EError)result).ToString(),
				expectedState
			});
			// The device state is read right after the consultation and is only used in traces.
			deviceState = GetServices().Media(_domainGuid).TWS_GetDeviceState(sessionId);
			System.Threading.Thread.Sleep(200);
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7862), new object[]
			{
				sessionId,
				number,
				deviceState,
				result
			});
			if (!string.IsNullOrEmpty(_mediaDeviceNumber))
			{
				result = -5;
				int heldIndex;
				int activeIndex;
				Telvirex.TWS.GenericClass.CGenericCCo cco = GetServices().Media(_domainGuid).TWS_QueryCCo(sessionId);
				if (cco != null && cco.m_Connections != null)
				{
					if (cco.m_Connections.Length >= 2 && cco.m_Connections[0] != null && cco.m_Connections[1] != null)
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7962), new object[]
						{
							cco.m_ccoState.ToString(),
							cco.m_Connections[0].m_currentState.ToString(),
							cco.m_Connections[1].m_currentState.ToString()
						});
					}
					else if (cco.m_Connections.Length >= 1 && cco.m_Connections[0] != null)
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8096), new object[]
						{
							cco.m_ccoState.ToString(),
							cco.m_Connections[0].m_currentState.ToString()
						});
					}
					else
					{
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8186), new object[]
						{
							cco.m_ccoState.ToString()
						});
					}
				}
				else
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8232));
				}
				// With transfer on initiated, it waits while a held leg exists and the active leg
				// is still connected, querying again every 2.5 s up to five times, about 12.5 s in
				// all.
				if (transferOnInitiated && cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2)
				{
					int waitCount = 0;
					heldIndex = Telvirex.TWS.GenericClass.CGenericCCo.GetIndexOfHeldConnection(cco);
					activeIndex = Telvirex.TWS.GenericClass.CGenericCCo.GetIndexOfActiveConnection(cco);
					while (activeIndex > -1 && heldIndex > -1 && cco.m_Connections[activeIndex].m_currentState == RaldaNo.EConnectionState.CONNECTED && waitCount < 5)
					{
						waitCount++;
						System.Threading.Thread.Sleep(2500);
						cco = GetServices().Media(_domainGuid).TWS_QueryCCo(sessionId);
						heldIndex = Telvirex.TWS.GenericClass.CGenericCCo.GetIndexOfHeldConnection(cco);
						activeIndex = Telvirex.TWS.GenericClass.CGenericCCo.GetIndexOfActiveConnection(cco);
					}
				}
				if (cco != null && cco.m_Connections != null && cco.m_Connections.Length == 1)
				{
					// If the only connection left has a different id from the session's first
					// connection and is ringing or active, it is cleared and counted as success.
					if (initialCco != null && initialCco.m_Connections != null && initialCco.m_Connections[0] != null && initialCco.m_Connections[0].m_connectionId != cco.m_Connections[0].m_connectionId && (cco.m_ccoState == RaldaNo.ECCoState.RINGING || cco.m_ccoState == RaldaNo.ECCoState.ACTIVE))
					{
						ClearConnectionActive(sessionId, false);
						result = 0;
					}
				}
				else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2)
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7514), new object[]
					{
						cco.m_ccoState,
						cco.m_Connections[0].m_currentState,
						cco.m_Connections[1].m_currentState
					});
					heldIndex = Telvirex.TWS.GenericClass.CGenericCCo.GetIndexOfHeldConnection(cco);
					activeIndex = Telvirex.TWS.GenericClass.CGenericCCo.GetIndexOfActiveConnection(cco);
					// A transfer is tried only when both a held and an active leg exist and the
					// active leg is not delivering, alerting or held. With transfer on initiated,
					// the active leg must not be connected either.
					if (activeIndex > -1 && heldIndex > -1 && (!transferOnInitiated || cco.m_Connections[activeIndex].m_currentState != RaldaNo.EConnectionState.CONNECTED) && cco.m_Connections[activeIndex].m_currentState != RaldaNo.EConnectionState.DELIVERING && cco.m_Connections[activeIndex].m_currentState != RaldaNo.EConnectionState.E_CC_ALERTING && cco.m_Connections[activeIndex].m_currentState != RaldaNo.EConnectionState.E_CC_HELD)
					{
						int attempts = 0;
						int transferResult = -5;
						// -5 both starts the loop and asks for another try. After each transfer
						// and a 2 s pause the call is checked, and exactly two legs, one delivered
						// and the other in the expected state, force -5 again. The counter is
						// tested before it is incremented, so the loop breaks once it was already
						// 10, allowing at most eleven transfer calls.
						while (transferResult == -5)
						{
							transferResult = GetServices().Media(_domainGuid).TWS_TransferCallActive(sessionId);
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8262), new object[]
							{
								transferResult
							});
							System.Threading.Thread.Sleep(2000);
							cco = GetServices().Media(_domainGuid).TWS_QueryCCo(sessionId);
							if (cco != null && cco.m_Connections != null && cco.m_Connections.Length == 2 && cco.m_Connections[0] != null && cco.m_Connections[1] != null)
							{
								RaldaNo.EConnectionState firstState = cco.m_Connections[0].m_currentState;
								RaldaNo.EConnectionState secondState = cco.m_Connections[1].m_currentState;
								if ((firstState == RaldaNo.EConnectionState.DELIVERED && secondState == expectedState) || (secondState == RaldaNo.EConnectionState.DELIVERED && firstState == expectedState))
								{
									transferResult = -5;
								}
							}
							if (attempts++ >= 10)
							{
								break;
							}
						}
						result = transferResult;
					}
					// A single remaining connection turns the result into -29, which
					// CallFallbackNumber checks together with a likely held state.
					if (cco != null && cco.m_Connections != null && cco.m_Connections.Length == 1 && cco.m_Connections[0] != null)
					{
						result = -29;
					}
					// ClearStaleConnection returns -5 when the two legs do not form a
					// connected-plus-stale pair. The call is then reconnected, queried again and
					// given one more stale check.
					if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2 && ClearStaleConnection(sessionId, cco) == -5)
					{
						int reconnectResult = GetServices().Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(sessionId, 4000);
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7104), new object[]
						{
							(RaldaNo.EError)reconnectResult
						});
						System.Threading.Thread.Sleep(500);
						cco = GetServices().Media(_domainGuid).TWS_QueryCCo(sessionId);
						if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 1)
						{
							ClearStaleConnection(sessionId, cco);
						}
						else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length == 1)
						{
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8320), new object[]
							{
								cco.m_ccoState,
								cco.m_Connections[0].m_currentState
							});
						}
					}
				}
				else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(7220), new object[]
					{
						cco.m_ccoState,
						cco.m_Connections[0].m_currentState
					});
				}
			}
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8442), new object[]
			{
				sessionId,
				number,
				deviceState,
				result
			});
			return result;
		}

		/// <summary>
		/// Places a consultation call, waits up to 10 s for it to be established, then polls call
		/// events to classify the state. -28 keeps polling, -29 marks a consulted leg still
		/// delivering, alerting or delivered, -1000 marks an event that is not call-control, and 0
		/// a usable state. A 0 result, with a media device number set, then leads to a transfer or
		/// a reconnect depending on the held and active legs.
		/// </summary>
		private int ConsultationTransferEstablished(string sessionId, string number)
		{
			RaldaNo.ECCoState deviceState = RaldaNo.ECCoState.IDLE;
			int waitCount = 0;
			int result = 0;
			Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] events = null;
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8536), new object[]
			{
				sessionId,
				number
			});
			result = GetServices().Media(_domainGuid).TWS_ConsultationCallActiveAndWaitForEstablished(sessionId, number, 10000);
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8560), new object[]
			{
				((RaldaNo.EError)result).ToString()
			});
			// A success code is turned into -28 so that the event loop runs at least once to
			// confirm the state.
			if (result == 0)
			{
				result = -28;
			}
			// Each pass waits up to 10 s. At most five passes run, about 50 s, and the fifth pass
			// always ends with -28.
			while (result == -28)
			{
				waitCount++;
				events = GetServices().Media(_domainGuid).TWS_WaitForCallEventInternal(sessionId, 10000);
				result = 0;
				// Keeps waiting when no events arrive, when a call-control event failed, or when a
				// successful event shows one connection that is not delivered.
				if (events == null || (events.Length != 0 && events[events.Length - 1] != null && !events[events.Length - 1]._success && events[events.Length - 1]._eventType == RaldaNo.EGenericMediaDeviceEventType.EGenericMediaDeviceEventType_CallcontrolTp) || (events.Length != 0 && events[events.Length - 1] != null && events[events.Length - 1]._success && events[events.Length - 1]._cco != null && events[events.Length - 1]._cco.m_Connections != null && events[events.Length - 1]._cco.m_Connections.Length == 1 && events[events.Length - 1]._cco.m_Connections[0].m_currentState != RaldaNo.EConnectionState.DELIVERED))
				{
					result = -28;
				}
				else if (events != null && events.Length != 0 && events[events.Length - 1] != null && events[events.Length - 1]._eventType != RaldaNo.EGenericMediaDeviceEventType.EGenericMediaDeviceEventType_CallcontrolTp)
				{
					// Any other event type ends the classification with -1000.
					result = -1000;
				}
				else if (events != null && events.Length != 0)
				{
					// A connected active leg keeps polling, a leg still delivering, alerting or
					// delivered gives -29, and any other state leaves 0.
					Telvirex.TWS.GenericClass.CGenericConnection activeConnection = Telvirex.TWS.GenericClass.CGenericCCo.GetActiveConnection(events[events.Length - 1]._cco);
					if (activeConnection != null && activeConnection.m_currentState == RaldaNo.EConnectionState.CONNECTED)
					{
						result = -28;
					}
					else if (activeConnection != null)
					{
						if (activeConnection.m_currentState == RaldaNo.EConnectionState.DELIVERING || activeConnection.m_currentState == RaldaNo.EConnectionState.E_CC_ALERTING || activeConnection.m_currentState == RaldaNo.EConnectionState.DELIVERED)
						{
							result = -29;
						}
					}
				}
				if (events != null && events.Length != 0 && events[0]._cco != null)
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8676), new object[]
					{
						((RaldaNo.EError)result).ToString(),
						events[0]._cco.m_ccoState
					});
				}
				else if (events != null && events.Length != 0)
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8790), new object[]
					{
						((RaldaNo.EError)result).ToString(),
						events[0]._success
					});
				}
				else
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8900), new object[]
					{
						((RaldaNo.EError)result).ToString()
					});
				}
				if (waitCount == 5)
				{
					result = -28;
					break;
				}
			}
			deviceState = GetServices().Media(_domainGuid).TWS_GetDeviceState(sessionId);
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(8978), new object[]
			{
				sessionId,
				number,
				deviceState,
				result
			});
			if (!string.IsNullOrEmpty(_mediaDeviceNumber) && result == 0)
			{
				// Starts from -5, so a call shape that leads to no action leaves a failure code.
				result = -5;
				Telvirex.TWS.GenericClass.CGenericCCo cco = GetServices().Media(_domainGuid).TWS_QueryCCo(sessionId);
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9072), new object[]
				{
					cco.m_ccoState,
					cco.m_Connections.Length
				});
				if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2)
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9146), new object[]
					{
						cco.m_ccoState,
						cco.m_Connections[0].m_currentState,
						cco.m_Connections[1].m_currentState
					});
					int heldIndex = Telvirex.TWS.GenericClass.CGenericCCo.GetIndexOfHeldConnection(cco);
					int activeIndex = Telvirex.TWS.GenericClass.CGenericCCo.GetIndexOfActiveConnection(cco);
					// The transfer runs only when both legs are found and the active one is
					// neither delivering nor alerting.
					if (activeIndex > -1 && heldIndex > -1 && cco.m_Connections[activeIndex].m_currentState != RaldaNo.EConnectionState.DELIVERING && cco.m_Connections[activeIndex].m_currentState != RaldaNo.EConnectionState.E_CC_ALERTING)
					{
						result = GetServices().Media(_domainGuid).TWS_TransferCallActive(sessionId);
						TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9268), new object[]
						{
							result
						});
						System.Threading.Thread.Sleep(500);
						Telvirex.TWS.GenericClass.CGenericCCo checkCco = GetServices().Media(_domainGuid).TWS_QueryCCo(sessionId);
						// If the call still has two or more legs and is not idle after the
						// transfer, the held party is reconnected. A single remaining leg gives
						// -29.
						if (checkCco != null && checkCco.m_Connections != null && checkCco.m_Connections.Length >= 2 && checkCco.m_ccoState != RaldaNo.ECCoState.IDLE)
						{
							int reconnectResult = GetServices().Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(sessionId, 4000);
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9320), new object[]
							{
								(RaldaNo.EError)reconnectResult
							});
							System.Threading.Thread.Sleep(500);
						}
						if (checkCco != null && checkCco.m_Connections != null && checkCco.m_Connections.Length == 1 && checkCco.m_Connections[0] != null)
						{
							result = -29;
						}
					}
					else if (heldIndex == -1)
					{
						// With no held leg, a connected or initiated leg next to a held, idle,
						// delivering or alerting one is reconnected, and then the channel's active
						// connection is cleared.
						RaldaNo.EConnectionState firstState = cco.m_Connections[0].m_currentState;
						RaldaNo.EConnectionState secondState = cco.m_Connections[1].m_currentState;
						if (((firstState == RaldaNo.EConnectionState.CONNECTED || firstState == RaldaNo.EConnectionState.INITIATED) && (secondState == RaldaNo.EConnectionState.E_CC_HELD || secondState == RaldaNo.EConnectionState.E_CC_IDLE || secondState == RaldaNo.EConnectionState.DELIVERING || secondState == RaldaNo.EConnectionState.E_CC_ALERTING)) || ((secondState == RaldaNo.EConnectionState.CONNECTED || secondState == RaldaNo.EConnectionState.INITIATED) && (firstState == RaldaNo.EConnectionState.E_CC_HELD || firstState == RaldaNo.EConnectionState.E_CC_IDLE || firstState == RaldaNo.EConnectionState.DELIVERING || firstState == RaldaNo.EConnectionState.E_CC_ALERTING)))
						{
							int reconnectResult = GetServices().Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(sessionId, 4000);
							TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9430), new object[]
							{
								(RaldaNo.EError)reconnectResult
							});
							System.Threading.Thread.Sleep(500);
							ClearConnectionActive(sessionId, false);
						}
					}
				}
				else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
				{
					TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9558), new object[]
					{
						cco.m_ccoState,
						cco.m_Connections[0].m_currentState
					});
				}
			}
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9636), new object[]
			{
				sessionId,
				number,
				deviceState,
				result
			});
			return result;
		}

		/// <summary>
		/// Reads the first two connections, so cco must have at least two. When one leg is
		/// connected or initiated and the other is held, idle, delivering or alerting, the media
		/// service clears the session's active connection and its code is returned. Any other pair
		/// returns -5 without acting, which ConsultationTransfer takes as the cue to reconnect.
		/// </summary>
		private int ClearStaleConnection(string sessionId, Telvirex.TWS.GenericClass.CGenericCCo cco)
		{
			int result = -5;
			RaldaNo.EConnectionState firstState = cco.m_Connections[0].m_currentState;
			RaldaNo.EConnectionState secondState = cco.m_Connections[1].m_currentState;
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9724), new object[]
			{
				cco.m_ccoState,
				firstState,
				secondState
			});
			if (((firstState == RaldaNo.EConnectionState.CONNECTED || firstState == RaldaNo.EConnectionState.INITIATED) && (secondState == RaldaNo.EConnectionState.E_CC_HELD || secondState == RaldaNo.EConnectionState.E_CC_IDLE || secondState == RaldaNo.EConnectionState.DELIVERING || secondState == RaldaNo.EConnectionState.E_CC_ALERTING)) || ((secondState == RaldaNo.EConnectionState.CONNECTED || secondState == RaldaNo.EConnectionState.INITIATED) && (firstState == RaldaNo.EConnectionState.E_CC_HELD || firstState == RaldaNo.EConnectionState.E_CC_IDLE || firstState == RaldaNo.EConnectionState.DELIVERING || firstState == RaldaNo.EConnectionState.E_CC_ALERTING)))
			{
				int staleIndex = -1;
				// If both legs are in the stale set, the first leg's test runs last and wins.
				if (secondState == RaldaNo.EConnectionState.E_CC_HELD || secondState == RaldaNo.EConnectionState.E_CC_IDLE || secondState == RaldaNo.EConnectionState.DELIVERING || secondState == RaldaNo.EConnectionState.E_CC_ALERTING)
				{
					staleIndex = 1;
				}
				if (firstState == RaldaNo.EConnectionState.E_CC_HELD || firstState == RaldaNo.EConnectionState.E_CC_IDLE || firstState == RaldaNo.EConnectionState.DELIVERING || firstState == RaldaNo.EConnectionState.E_CC_ALERTING)
				{
					staleIndex = 0;
				}
				if (staleIndex == -1)
				{
					result = ClearConnectionActive(sessionId, false);
				}
				else
				{
					result = GetServices().Media(_domainGuid).TWS_ClearConnectionActive(sessionId);
				}
			}
			return result;
		}

		/// <summary>
		/// Clears the session's active connection with playGoodbye off.
		/// </summary>
		private int ClearConnection(string sessionId)
		{
			return ClearConnectionActive(sessionId, false);
		}

		/// <summary>
		/// Waits half a second and, when playGoodbye is set, plays a platform media fetched by name
		/// and waits for it through PlayTelvirexMedia. It then clears the session's active
		/// connection and returns the media service's code. The play result does not affect the
		/// clear.
		/// </summary>
		private int ClearConnectionActive(string sessionId, bool playGoodbye)
		{
			System.Threading.Thread.Sleep(500);
			if (playGoodbye)
			{
				PlayTelvirexMedia(sessionId, M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9874));
			}
			int result = GetServices().Media(_domainGuid).TWS_ClearConnectionActive(sessionId);
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(9950), new object[]
			{
				(RaldaNo.EError)result
			});
			return result;
		}

		/// <summary>
		/// Looks up a platform media record by name for the user and plays it on the session. A
		/// failed lookup returns the lookup result itself. A failed start, or a failed or missing
		/// voice event, sets an error message on a new result.
		/// </summary>
		private DorsaLix.CResult PlayTelvirexMedia(string sessionId, string mediaName)
		{
			DorsaLix.CResult cResult = new DorsaLix.CResult();
			string path;
			DorsaLix.CResult<DorsaLix.CMediaFile> mediaResult = TWS_Context.CContext.Controllers.MediaFiles.GetTelvirexMediaByName(mediaName, _userGuid, "");
			if (mediaResult != null && mediaResult.Result != null && mediaResult.Ok)
			{
				path = mediaResult.Result.Path;
			}
			else
			{
				return mediaResult;
			}
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(10028), new object[]
			{
				path
			});
			if (GetServices().Media(_domainGuid).TWS_StartPlay(sessionId, path) < 0)
			{
				cResult.ErrorMessage = M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(10066);
				return cResult;
			}
			// A duration under 1000 gets a 300 ms pause before the wait and a longer one gets 1000
			// ms; the wait itself lasts up to 12 s.
			if (mediaResult.Result.Duration < 1000)
			{
				System.Threading.Thread.Sleep(300);
			}
			else
			{
				System.Threading.Thread.Sleep(1000);
			}
			Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] events = GetServices().Media(_domainGuid).TWS_WaitForVoiceEventInternal(sessionId, RaldaNo.EGenericVoiceEvent.ERROR, 12000);
			if (events == null || events.Length == 0 || !events[0]._success)
			{
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(10090));
				cResult.ErrorMessage = M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(10180);
			}
			return cResult;
		}

		/// <summary>
		/// Blocks the calling thread until _playFinished becomes true, testing it in a tight loop,
		/// then waits another 10 s. It then deletes each temporary file that is set, differs from
		/// _keptFile and still exists. A null path passes the first test, but File.Exists returns
		/// false for null, so it is skipped. Errors are traced.
		/// </summary>
		private void DeleteTemporaryFiles()
		{
			try
			{
				while (!_playFinished)
				{
				}
				System.Threading.Thread.Sleep(10000);
				if (_firstTempFile != string.Empty && _firstTempFile != _keptFile && System.IO.File.Exists(_firstTempFile))
				{
					System.IO.File.Delete(_firstTempFile);
				}
				if (_secondTempFile != string.Empty && _secondTempFile != _keptFile && System.IO.File.Exists(_secondTempFile))
				{
					System.IO.File.Delete(_secondTempFile);
				}
				if (_thirdTempFile != string.Empty && _thirdTempFile != _keptFile && System.IO.File.Exists(_thirdTempFile))
				{
					System.IO.File.Delete(_thirdTempFile);
				}
			}
			catch (Exception ex)
			{
				TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(6442), new object[]
				{
					System.Diagnostics.EventLogEntryType.Error,
					ex.Message,
					ex.Source,
					ex.StackTrace
				});
			}
		}

		/// <summary>
		/// Follows forwarding rules hop by hop from originalDev, up to _circularForwardDepth hops,
		/// and returns true when a hop's forward number equals originalDev. Each hop takes the
		/// first contact that owns the current number and evaluates its rule with the same time,
		/// caller, diverter and number type, so _ruleTime must be set first. It returns false when
		/// a number has no contact, guid or rule. Example with depth 2: A forwards to B and B to A,
		/// so hop 1 gives B, hop 2 gives A, and the answer is true; a chain A, B, C, A needs depth
		/// 3.
		/// </summary>
		public bool DectectCircularForward(string originalDev, string callingDev, string callingDev2)
		{
			string callerNber = callingDev;
			string contactNberWhoDivert = callingDev2;
			string number = originalDev;
			DorsaLix.CRule cRule = null;
			for (int i = 0; i < _circularForwardDepth; i++)
			{
				DorsaLix.CContact[] contacts = TWS_Context.CContext.Controllers.Contacts.GetByPhoneNumber(number, _domainGuid, true, null);
				if (contacts == null || contacts.Length == 0)
				{
					break;
				}
				string guid = contacts[0].Guid;
				if (guid == null || guid == string.Empty)
				{
					break;
				}
				// No exclusions are passed here, so busy rules excluded in StartScript still count
				// within the chain.
				DorsaLix.CResult<DorsaLix.CRule> cResult = TWS_Context.CContext.Controllers.Rules.FindTheRuleForRULScript(guid, _ruleTime, callerNber, contactNberWhoDivert, _numberType, null);
				if (cResult != null && cResult.Ok)
				{
					cRule = cResult.Result;
				}
				else if (cResult != null)
				{
					TWS_Logger.CLogger.Warn(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(10232) + cResult.ErrorMessage);
				}
				if (cRule == null)
				{
					break;
				}
				string officialForwardNumber = TWS_Context.CContext.Controllers.Rules.GetOfficialForwardNumber(guid, cRule.ForwardPersonGuid, cRule.ForwardPerson, cRule.ForwardNumber, cRule.ForwardPhoneType, cRule.ForwardToVoiceMail);
				if (officialForwardNumber == originalDev)
				{
					return true;
				}
				// The next hop starts from this forward number. cRule is reset so that a hop whose
				// lookup returns nothing ends the walk.
				number = officialForwardNumber;
				cRule = null;
			}
			return false;
		}

		/// <summary>
		/// Copies the signalling and media protocol from the contact's first device; the contact
		/// must have at least one device, or the indexer throws.
		/// </summary>
		private void LoadDeviceProtocols()
		{
			if (_contact != null)
			{
				_protocol = _contact.Devices[0].Protocole;
				_mediaProtocol = _contact.Devices[0].MediaProtocole;
			}
		}

		/// <summary>
		/// Normalizes a number for outgoing dialling through the dialing plan of the contact's
		/// domain, so _contact must already be loaded.
		/// </summary>
		private string NormalizeNumber(string number)
		{
			return TWS_Context.CContext.Controllers.DialingPlan.NormalizeNumber(_contact.DomainGuid, number, RaldaNo.EDialingPlanRuleType.NORMALIZATION, RaldaNo.EDialingPlanRuleDirection.OUTGOING, true);
		}

		/// <summary>
		/// Diverts a connection only when device is one of the contact's device numbers; otherwise
		/// it returns -1 without calling the toolkit. The toolkit call carries the cached token,
		/// which may be null when none could be fetched.
		/// </summary>
		private int DivertCall(string connectionId, string device, string destination)
		{
			int result = -1;
			bool ownDevice = false;
			foreach (DorsaLix.CDevice contactDevice in _contact.Devices)
			{
				if (contactDevice.Number == device)
				{
					ownDevice = true;
					break;
				}
			}
			if (!ownDevice)
			{
				return result;
			}
			result = GetServices().Toolkit(_domainGuid).TWS_DivertCall(GetToken(), connectionId, device, destination);
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(10298), new object[]
			{
				connectionId,
				device,
				destination,
				result
			});
			return result;
		}

		/// <summary>
		/// Applies the same ownership check as DivertCall, then asks the toolkit to divert the
		/// queued call on device; no connection id is passed.
		/// </summary>
		private int DivertCallQueued(string device, string destination)
		{
			int result = -1;
			bool ownDevice = false;
			foreach (DorsaLix.CDevice contactDevice in _contact.Devices)
			{
				if (contactDevice.Number == device)
				{
					ownDevice = true;
					break;
				}
			}
			if (!ownDevice)
			{
				return result;
			}
			result = GetServices().Toolkit(_domainGuid).TWS_DivertCallQueued(GetToken(), device, destination);
			TWS_Logger.ClTrace.WriteLine(M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(840) + _device + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(858) + _callerNber + M5RwKdFlHXAdiM9Mxi.TOovBP6olanpwxMTA5.OtCeBCm8XN(10378), new object[]
			{
				device,
				destination,
				result
			});
			return result;
		}

		/// <summary>
		/// Lists the call objects on device through the toolkit, or returns null when the device
		/// does not belong to the contact. StartScript reads null as no calls.
		/// </summary>
		private Telvirex.TWS.GenericClass.CGenericCCo[] QueryCCosByDevice(string device)
		{
			bool ownDevice = false;
			foreach (DorsaLix.CDevice contactDevice in _contact.Devices)
			{
				if (contactDevice.Number == device)
				{
					ownDevice = true;
					break;
				}
			}
			if (!ownDevice)
			{
				return null;
			}
			return GetServices().Toolkit(_domainGuid).TWS_QueryCCosByDevice(GetToken(), device);
		}

		/// <summary>
		/// Loads the device protocols first. A SIP device whose media protocol is VMI returns 0
		/// with no toolkit call; otherwise the message light on this call's device is switched.
		/// </summary>
		private int SetMessageLight(bool on)
		{
			LoadDeviceProtocols();
			if (_mediaProtocol == RaldaNo.EMediaProtocol.TWSMediaVMI && _protocol == RaldaNo.EProtocol.PROTOCOL_SIP)
			{
				return 0;
			}
			return GetServices().Toolkit(_domainGuid).TWS_SetMessageLight(GetToken(), _device, on);
		}

		/// <summary>
		/// Task body started by IsMediaDeviceNumber. The state object gives the domain to query,
		/// and the numbers are appended under the dictionary lock to the list kept under the
		/// _domainGuid field, which IsMediaDeviceNumber creates before starting the task. A null or
		/// empty answer changes nothing, and errors are logged.
		/// </summary>
		private void LoadMediaDeviceNumbers(object domainGuid)
		{
			try
			{
				string[] numbers = GetServices().Media(domainGuid as string).TWS_GetMediaDeviceNumberListByDomain(domainGuid as string);
				if (numbers != null && numbers.Length != 0)
				{
					lock (_mediaDeviceNumbers)
					{
						_mediaDeviceNumbers[_domainGuid].AddRange(numbers);
					}
				}
			}
			catch (Exception ex)
			{
				TWS_Logger.CLogger.Error(ex);
			}
		}
	}
}
