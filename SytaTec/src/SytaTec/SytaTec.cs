/*
 * Chooses which generic monitor object serves the current session, resolves numbers or emails to
 * contacts, checks device ownership and finds a voicemail number. Monitor choice depends on the
 * protocol, the contact's first device and its SIP configuration, live presence, and the PBX link
 * types of the domain. Results come from monitor registries keyed by domain guid. The instance
 * fields contact, protocol, PbxGuid, token, CurrentMonitor and ContactMonitor are shared across
 * calls. InitContext must succeed before any method that reads contact, so each public
 * token-taking method calls it first and returns null or false when it fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;
using System.Collections;
using System.Diagnostics;

using RaldaNo;
using DorsaLix;
using TWS_Context;
using TWS_Factory;
using TWS_Sockets;
using TWS_Interfaces;
using TWS_Logger;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Toolkit;

using Alchemy;
using Alchemy.Classes;
using System.Runtime.Caching;

using System.ServiceModel.Web;


namespace SytaTec
{
	public partial class SytaTec : IToolkitWebSvc
	{
		/// <summary>
		/// Reads the caller's remote endpoint. When the address starts with "::1", it is resolved
		/// through DNS and the first result whose text contains a dot is returned. If there is no
		/// such result, or the address does not start with "::1", the raw endpoint address is
		/// returned.
		/// </summary>
		public string GetClientIpAddress0()
		{
			RemoteEndpointMessageProperty endpoint = OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
			string ipAddress = endpoint.Address;
			if (ipAddress.IndexOf("::1") == 0)
			{
				IPAddress[] hostAddr = Dns.GetHostAddresses(ipAddress);
				for (int i = 0; i < hostAddr.Length; i++)
				{
					if (hostAddr[i].ToString().IndexOf(".") > -1)
					{
						return hostAddr[i].ToString();
					}
				}
				return ipAddress;
			}
			else return ipAddress;
		}


		/// <summary>
		/// Returns an empty string when the message carries no remote endpoint property. Otherwise
		/// it resolves the endpoint address and returns the first IPv4 (InterNetwork) result. If
		/// DNS yields only non-IPv4 entries, sIpAddress stays empty and the raw endpoint address is
		/// returned instead.
		/// </summary>
		public static string GetClientIpAddress()
		{
			string sIpAddress = string.Empty;
			RemoteEndpointMessageProperty endpoint = OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
			if (endpoint == null) return sIpAddress;
			string ipAddress = endpoint.Address;

			IPAddress[] hostAddr = Dns.GetHostAddresses(endpoint.Address);
			foreach (IPAddress addr in hostAddr)
			{
				if (addr.AddressFamily.ToString() == "InterNetwork")
				{
					sIpAddress = addr.ToString();
					break;
				}
			}
			return sIpAddress != string.Empty ? sIpAddress : ipAddress;
		}

		/// <summary>
		/// Returns true only when an active profile exists for the user and its OutSet equals "7".
		/// A missing profile or any other value gives false.
		/// </summary>
		private bool IsOutboundAllowed(string sUserGuid)
		{
			bool bIsAnonymousOrPrivate = false;
			CProfile cp = CContext.Controllers.User.GetActiveProfile(sUserGuid);
			if (cp != null)
			{
				if (!string.IsNullOrEmpty(cp.OutSet) && cp.OutSet == "7")
				{
					bIsAnonymousOrPrivate = true;
				}
			}
			return bIsAnonymousOrPrivate;
		}


		/// <summary>
		/// Picks a monitor in two stages. First, whereToExec is decided from the contact's first
		/// device, and this only happens when that device has a SipConfiguration and contact.Guid
		/// equals sUserGuid. Second, whereToExec selects the registry: the cached SIP monitor, the
		/// PJSIP registry, or, when it is still None, routing by the domain's PBX link types.
		/// </summary>
		private IGenericMonitor GetSipMonitorForCall(string sDomainGuid, string sUserGuid, string sUserName, string sDevGuid, string sNumberToCall, EWhereToExecute eWhereToExec = EWhereToExecute.None)
		{
			IGenericMonitor cm = null;
			CSipTLKMonitor sipTLKMonitor = null;
			try
			{


				EWhereToExecute whereToExec = EWhereToExecute.None;

				//On vérifie si le poste appelant peut-être monitoré par le serveur TWS
				//Est ce que c'est une SIPView?
				if (contact != null && contact.Devices[0] != null && contact.Guid == sUserGuid && contact.Devices[0].SipConfiguration != null)
				{
					// An explicit PJSIP request is honoured only when the server does not monitor
					// the device. If the server monitors it, the request falls through to the
					// checks below.
					if ((eWhereToExec == EWhereToExecute.IFSIPFromPJSIP) && contact.Devices[0].SipConfiguration.IsMonitoredByServer == false)
					{
						whereToExec = EWhereToExecute.IFSIPFromPJSIP;
					}
					else if (!contact.Devices[0].IsOneNumber || this.IsOutboundAllowed(sUserGuid))
					{
						if ((contact.Devices[0].SipConfiguration.IsMonitoredByServer == false || eWhereToExec == EWhereToExecute.IfSIPCallAnswerFromCaller))
						{
							CResult<CPresenceInfo[]> cr = CContext.Controllers.Contacts.GetContactActualPresence(sUserGuid);
							if (cr != null && cr.Ok && cr.Result != null && cr.Result.Length > 0)
							{
								// Only the first presence entry with Status "LINKED" is
								// considered. With no linked entry, whereToExec stays None and PBX
								// routing is used.
								CPresenceInfo firstPresence = cr.Result.FirstOrDefault(pre => pre.Status == "LINKED");
								if (firstPresence != null)
								{
									// The filter above guarantees Status is "LINKED", so this test
									// reduces to the presence not being busy.
									if (firstPresence.StatusBusy != ETWSState.BUSY.ToString() || firstPresence.Status != "LINKED")
									{
										whereToExec = EWhereToExecute.IfSIPCallAnswerFromCaller;
									}
								}

								if (firstPresence != null)
								{
									// A busy linked presence switches to PJSIP only when
									// FORCE_COLD_MONITOR_ON_CALL_SDK is true for the user. When it
									// is false, whereToExec stays None.
									if (firstPresence.StatusBusy == ETWSState.BUSY.ToString() && firstPresence.Status == "LINKED" && CContext.Controllers.Parameters.GetValue("FORCE_COLD_MONITOR_ON_CALL_SDK", true, sUserGuid) == true)
									{
										whereToExec = EWhereToExecute.IFSIPFromPJSIP;
									}
								}
							}

						}
					}
				}

				if (whereToExec == EWhereToExecute.IfSIPCallAnswerFromCaller)
				{
					// QuaternaryMonitors holds one CSipTLKMonitor per domain, created on first use
					// from the domain's database row. If no CDomain row matches, cm stays null and
					// no SIP monitor is started.
					if (!QuaternaryMonitors.ContainsKey(sDomainGuid))
					{

						CDomain cd_ = CContext.Database.Queryable<CDomain>().FirstOrDefault(d_ => d_.Guid == sDomainGuid);
						if (cd_ != null)
						{
							sipTLKMonitor = new CSipTLKMonitor();
							sipTLKMonitor.Init(EventProvider, cd_);
							QuaternaryMonitors.Add(sDomainGuid, sipTLKMonitor);
							cm = sipTLKMonitor;
						}
					}
					else
					{
						// An existing entry is cast directly to CSipTLKMonitor, so every entry in
						// this registry is expected to be of that type.
						cm = sipTLKMonitor = (CSipTLKMonitor)QuaternaryMonitors.getControl(sDomainGuid);
					}
					if (sipTLKMonitor != null)
					{
						// Starts SIP monitoring of the dialled number for this user and device,
						// whether the monitor is new or cached.
						sipTLKMonitor.StartSIPMonitor(sNumberToCall, "6", sUserName, string.Empty, string.Empty, sUserGuid, sDevGuid);
					}
				}
				else if (whereToExec == EWhereToExecute.IFSIPFromPJSIP)
				{
					cm = PjsipMonitors.getControl(sDomainGuid);
				}
				else
				{
					// Links are checked by priority. Any OXEdotNET link selects Protocol4Monitors,
					// even when an EVOLIUM link is also present. Otherwise any EVOLIUM link
					// selects Protocol1Monitors, and anything else selects DefaultMonitors. An
					// empty non-null array selects Protocol1Monitors, while a null array leaves cm
					// null.
					CPbxLink[] pbxLinks = CContext.Controllers.Admin.GetPbxLinksByDomain(sDomainGuid);
					if (pbxLinks != null && pbxLinks.Length >= 1)
					{
						if (pbxLinks.Any(p => p.PbxType == EPbxType.OXEdotNET))
						{
							cm = Protocol4Monitors.getControl(sDomainGuid);
						}
						else if (pbxLinks.Any(p => p.PbxType == EPbxType.EVOLIUM))
						{
							cm = Protocol1Monitors.getControl(sDomainGuid);
						}
						else
						{
							cm = DefaultMonitors.getControl(sDomainGuid);
						}
					}
					else if (pbxLinks != null)
					{
						cm = Protocol1Monitors.getControl(sDomainGuid);
					}
				}



				// Logs the requested and chosen execution targets with the selected monitor's type
				// and class, or "NULL" when none was found.
				CLogger.Debug("New SDK CALL with : UserGuid = {0}, DomainGuid = {1}, UserName = {2}, DeviceGuid = {3}, NumberToCall= {4}, ClientAddress (Public IP) = {5}, Where to Exec = {6} then WhereToExecute = {7}, MonitorExecuted = {8}", sDomainGuid, sUserGuid, sUserName, sDevGuid, sNumberToCall, eWhereToExec.ToString(), whereToExec.ToString(), cm != null ? cm.MonitorType.ToString() + " - " + cm.GetType().ToString() : "NULL");


			}
			catch (Exception e)
			{
				// On an exception, the method still returns whatever cm held at that point, which
				// may be null.
				CLogger.ErrorLog("Cannot Get SDK Call GenericMonitor", e);
			}
			return cm;
		}


		/// <summary>
		/// Sets CurrentMonitor from the session protocol. For INX and SIP, a contact whose default
		/// device is a softphone goes through GetSipMonitorForCall, and SDK always does. Otherwise
		/// INX uses the PHAST check, SIP uses Protocol1Monitors and APS uses Protocol4Monitors. An
		/// exception is only traced, so CurrentMonitor keeps its previous value.
		/// </summary>
		private void InitializeMonitor(EWhereToExecute eWhereToExec = EWhereToExecute.None)
		{
			try
			{
				switch (protocol)
				{
					case EProtocol.INX:
						if (contact.IsDefaultDeviceSoftphoneNS) // Are you a SIPVIEW but not attached to a PBX ?
						{
							CurrentMonitor = GetSipMonitorForCall(contact.DomainGuid, contact.Guid, contact.UserInfos.Username, contact.Devices[0].Guid, contact.Devices[0].Number, eWhereToExec);
						}
						else
						{
							bool bPhastLink = false;
							// The link counts as PHAST only when PbxGuid is non-empty and matches
							// a CPbxLink row of that type. An empty guid or a missing row falls
							// back to DefaultMonitors.
							if (!string.IsNullOrEmpty(PbxGuid))
							{
								CPbxLink xpbxlink = CContext.Database.Queryable<CPbxLink>().FirstOrDefault(p => p.Guid == PbxGuid);
								bPhastLink = xpbxlink != null ? xpbxlink.PbxType == EPbxType.PHAST : false;
							}
							if (bPhastLink)
							{
								CurrentMonitor = AlternatePbxMonitors.getControl(contact.DomainGuid);
							}
							else
							{
								CurrentMonitor = DefaultMonitors.getControl(contact.DomainGuid);
							}

						}

						break;
					case EProtocol.SIP:
						if (contact.IsDefaultDeviceSoftphoneNS) // Are you a SIPVIEW but not attached to a PBX ?
						{
							CurrentMonitor = GetSipMonitorForCall(contact.DomainGuid, contact.Guid, contact.UserInfos.Username, contact.Devices[0].Guid, contact.Devices[0].Number, eWhereToExec);
						}
						else
						{
							CurrentMonitor = Protocol1Monitors.getControl(contact.DomainGuid);
						}
						break;
					case EProtocol.APS:
						CurrentMonitor = Protocol4Monitors.getControl(contact.DomainGuid);
						break;
					case EProtocol.SDK:
						CurrentMonitor = GetSipMonitorForCall(contact.DomainGuid, contact.Guid, contact.UserInfos.Username, contact.Devices[0].Guid, contact.Devices[0].Number, eWhereToExec);
						break;


					default:
						CurrentMonitor = null;
						break;
				}
			}
			catch (Exception e)
			{
				ClTrace.WriteLine("Cannot init monitor from protocol : Error: {0}", new object[] { e.Message });
			}
		}

		/// <summary>
		/// Sets ContactMonitor, using the token's domain when a token exists and the contact's
		/// domain otherwise. This differs from InitializeMonitor: SIP maps to DefaultMonitors here,
		/// and INX and SDK share the PHAST check without any softphone branch.
		/// </summary>
		private void UpdateContactMonitor()
		{
			try
			{
				string sDomainGuid = token == null ? contact.DomainGuid : token.DomainGuid;
				switch (protocol)
				{
					case EProtocol.INX:
					case EProtocol.SDK:


						bool bPhastLink = false;
						if (!string.IsNullOrEmpty(PbxGuid))
						{
							CPbxLink xpbxlink = CContext.Database.Queryable<CPbxLink>().FirstOrDefault(p => p.Guid == PbxGuid);
							bPhastLink = xpbxlink != null ? xpbxlink.PbxType == EPbxType.PHAST : false;
						}
						if (bPhastLink)
						{
							ContactMonitor = AlternatePbxMonitors.getControl(sDomainGuid);
						}
						else
						{
							ContactMonitor = DefaultMonitors.getControl(sDomainGuid);
						}

						break;
					case EProtocol.SIP:
						ContactMonitor = DefaultMonitors.getControl(sDomainGuid);
						break;
					case EProtocol.APS:
						ContactMonitor = Protocol4Monitors.getControl(sDomainGuid);
						break;
					default:
						ContactMonitor = null;
						break;
				}
				// The logged flags are the null state of DefaultMonitors and of the chosen
				// ContactMonitor.
				CLogger.Debug("Protocol: " + protocol.ToString() + "- domain created: " + (DefaultMonitors == null).ToString() + "- domain destroyed: " + (ContactMonitor == null).ToString());
			}
			catch (Exception e)
			{
				ClTrace.WriteLine("Cannot init transfer monitor from protocol : Error: {0}", new object[] { e.Message });
			}
		}



		/// <summary>
		/// Any exception is swallowed and null is returned. The SDK case combines the supplied
		/// domainGuid with the current contact's user and device and the default
		/// EWhereToExecute.None.
		/// </summary>
		public IGenericMonitor getGenericMonitor(EProtocol protocol, string domainGuid)
		{
			IGenericMonitor monitor = null;
			try
			{
				switch (protocol)
				{
					case EProtocol.INX:
						monitor = DefaultMonitors.getControl(domainGuid);
						break;
					case EProtocol.SIP:
						monitor = Protocol1Monitors.getControl(domainGuid);
						break;
					case EProtocol.APS:
						monitor = Protocol4Monitors.getControl(domainGuid);
						break;
					case EProtocol.SDK:
						monitor = GetSipMonitorForCall(domainGuid, contact.Guid, contact.UserInfos.Username, contact.Devices[0].Guid, contact.Devices[0].Number);
						break;


					default:
						monitor = null;
						break;
				}
			}
			catch
			{
			}
			return monitor;
		}

		/// <summary>
		/// Compares exactly against the INX, SIP and APS enum names, so case matters and there is
		/// no SDK branch. Any other string returns null and also sets CurrentMonitor to null.
		/// </summary>
		public IGenericMonitor getGenericMonitorByString(string protocol, string domainGuid)
		{
			IGenericMonitor monitor = null;
			try
			{
				if (EProtocol.INX.ToString() == protocol)
				{
					monitor = DefaultMonitors.getControl(domainGuid);
				}
				else if (EProtocol.SIP.ToString() == protocol)
				{
					monitor = Protocol1Monitors.getControl(domainGuid);
				}
				else if (EProtocol.APS.ToString() == protocol)
				{
					monitor = Protocol4Monitors.getControl(domainGuid);
				}
				else
				{
					CurrentMonitor = null;
				}
			}
			catch
			{
			}
			return monitor;
		}



		/// <summary>
		/// Return a server event to check if the server provider is still alive (or not)
		/// </summary>
		/// <returns></returns>
		public CGenericServerEvent ATest()
		{
			// Returns a newly constructed event, so a successful reply only shows that the service
			// answered.
			return new CGenericServerEvent();
		}

		#region Errors Class and Codes
		public string TWS_GetErrorMsg(int error)
		{
			// Returns an empty string for every error code.
			return string.Empty;
		}
		#endregion


		/// <summary>
		/// Check if user device match the device given in parameter
		/// </summary>
		/// <param name="Device"></param>
		/// <returns></returns>
		public bool IsMyDevice(string Device)
		{
			// Accepts the device when it equals defaultDevice, when the contact's first device
			// number is "CTI", or when AllowAllDevices is set. Any other request is recorded as
			// failure-audit event "11080" with the session, the default device and the requested
			// device.
			if (Device == defaultDevice || (contact != null && contact.Devices[0].Number == "CTI") || AllowAllDevices) return true;
			ClTraceEvt.WriteEvt("11080", EventLogEntryType.FailureAudit, SessionGuid, defaultDevice, Device);
			return false;
		}

		/// <summary>
		/// Check if user device match the device 
		/// </summary>
		/// <param name="Device">Device Number to check</param>
		/// <returns></returns>
		public bool TWS_IsMyDevice(string tokenGuid, string Device)
		{
			// The context is initialised with the true flag and no execution target. A failed
			// initialisation gives false without reaching the device check.
			CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);

			if (!result.Ok)
			{
				return false;
			}

			return IsMyDevice(Device);
		}





		private string GetvmNumberFromCurrentContext(string userGuid)
		{
			// A non-blank VM_FOR_SIPVIEW parameter for the user takes precedence over the lookup
			// in getMyvmNumber.
			string sVmNumber = CContext.Controllers.Parameters.GetValue("VM_FOR_SIPVIEW", "", userGuid);
			if (string.IsNullOrWhiteSpace(sVmNumber))
			{
				return getMyvmNumber(userGuid);
			}
			else
			{
				return sVmNumber;
			}
		}

		/// <summary>
		/// Get own Vocalmail
		/// </summary>
		/// <param name="UserGuid"></param>
		/// <returns></returns>
		public string getMyvmNumber(string userGuid)
		{
			// Combines two candidates: the monitor's number for defaultDevice, used only for a
			// TWS-type monitor, and the CALLER_ID_VM parameter from the CAL application folder.
			// Users authorised to the MAL application prefer the parameter, and all others prefer
			// the monitor. For example, a MAL user with an empty parameter and a monitor value of
			// 4000 gets 4000.
			string strVM = string.Empty;
			string noSmartVM = string.Empty;
			string smartConnectorVmNumber = string.Empty;

			string sVmSmartFolder = CTwsApplicationsGuids.CAL;

			bool isSmartUser = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.MAL, userGuid);

			if (CurrentMonitor == null)
			{
				// Builds the monitor lazily on first use, using no explicit execution target.
				InitializeMonitor();
			}
			if (CurrentMonitor != null && CurrentMonitor.MonitorType == EMonitorType.TWS)
			{
				if (CurrentMonitor != null)
				{
					noSmartVM = CurrentMonitor.GetDevicevmNumber(defaultDevice);
				}
			}
			smartConnectorVmNumber = CContext.Controllers.Parameters.GetValue("CALLER_ID_VM", "", userGuid, CTwsApplicationsGuids.Parse(sVmSmartFolder));

			if (isSmartUser)
			{
				strVM = string.IsNullOrEmpty(smartConnectorVmNumber) ? noSmartVM : smartConnectorVmNumber;
			}
			else
			{
				strVM = string.IsNullOrEmpty(noSmartVM) ? smartConnectorVmNumber : noSmartVM;
			}

			if (string.IsNullOrEmpty(strVM))
			{
				// When both candidates are empty, the literal text "CALLER_ID_VM" is returned
				// rather than an empty string.
				strVM = "CALLER_ID_VM";
			}
			return strVM;
		}


		/// <summary>
		/// Cherche une fiche à partir d'un numéro ou d'un Email
		/// </summary>
		/// <param name="number">Numéro ou Email</param>
		/// <returns></returns>
		public CContact TWS_Resolve(string tokenGuid, string number)
		{
			//Initialialisation de la configuration en cours (apres le login)
			CResult result = this.InitContext(tokenGuid);
			if (!result.Ok)
			{
				return null;
			}
			// The local contact shadows the field. The field (this.contact) supplies the searching
			// user's guid and domain, while the new object is filled through the ref argument and
			// returned.
			CContact contact = new CContact();
			CContext.Controllers.Contacts.Resolve(ref contact, number, this.contact.Guid, this.contact.DomainGuid);
			return contact;
		}


		public CGenericUser TWS_ResolveForCall(string tokenGuid, string number)
		{
			var contact = new CGenericUser();

			//Initialialisation de la configuration en cours (apres le login)
			CResult result = this.InitContext(tokenGuid);
			if (!result.Ok)
			{
				return null;
			}
			// contactCall starts as the same CGenericUser, and Resolve may replace it through the
			// ref argument. m_publicUserNumber holds the searched number normalised from PBX form
			// for the caller's domain.
			CContact contactCall = contact;
			CContext.Controllers.Contacts.Resolve(ref contactCall, number, this.contact.Guid, this.contact.DomainGuid);
			if (contactCall != null)
			{
				contact = contactCall as CGenericUser;
				contact.m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(this.contact.DomainGuid, number);
			}
			return contact;
		}


		public CContact TWS_ResolveForSupervistion(string tokenGuid, string supervisedNumber, string searchNumber)
		{
			// Locking on the instance serialises the whole lookup, including InitContext, for
			// concurrent calls on this service object.
			lock (this)
			{
				if (!string.IsNullOrEmpty(supervisedNumber))
				{
					//Initialialisation de la configuration en cours (apres le login)
					CResult result = this.InitContext(tokenGuid);

					if (!result.Ok)
						return null;
					// A result is returned only when the group-name parameter is set, the
					// supervised number resolves to a contact, and that contact belongs to a group
					// whose name matches the parameter case-insensitively. Every other path
					// returns null.
					string strGroupSupevise = CContext.Controllers.Parameters.GetValue<string>(VALUE_GROUPNAME_SERVSUPSEARCH, "", contact.Guid, def);
					if (!string.IsNullOrEmpty(strGroupSupevise))
					{
						CContact contactSupervised = new CContact();
						CContext.Controllers.Contacts.Resolve(ref contactSupervised, supervisedNumber, contact.Guid, contact.DomainGuid);
						if (!string.IsNullOrEmpty(contactSupervised.Guid))
						{
							String[] strGroups = CContext.Controllers.Admin.GetGroupsGuidsByUser(contactSupervised.Guid);
							if (strGroups != null && strGroups.Length > 0)
							{
								IEnumerable<CGroup> enumGroups = CContext.Database.Queryable<CGroup>().Where(g => g.Name.ToUpper() == strGroupSupevise.ToUpper());
								if (enumGroups != null && enumGroups.Count() > 0)
								{
									if (enumGroups.Count(g => strGroups.Contains(g.Guid)) > 0)
									{
										CContact contactSearch = new CContact();
										CContext.Controllers.Contacts.Resolve(ref contactSearch, searchNumber, contact.Guid, contact.DomainGuid);
										if (string.IsNullOrEmpty(contactSearch.PersonGuid))
										{
											// An unresolved search contact gets the searched
											// number as its Lastname, giving the caller something
											// to display.
											contactSearch.Lastname = searchNumber;

										}
										return contactSearch;
									}
								}
							}
						}
					}
				}
				return null;
			}
		}


		/// <summary>
		/// Resolve async... 
		/// </summary>
		/// <param name="number"></param>
		public CContact Resolve(string tokenGuid, string number)
		{
			//Initialialisation de la configuration en cours (apres le login)
			CResult result = this.InitContext(tokenGuid);
			if (!result.Ok)
			{
				return null;
			}
			CContact contact = new CContact();
			CContext.Controllers.Contacts.Resolve(ref contact, number, this.contact.Guid, this.contact.DomainGuid);
			return contact;
		}

		// Résoud de manière asynchrone
		public IAsyncResult BeginResolve(string tokenGuid, string number, AsyncCallback callback, object asyncState)
		{
			// Runs Resolve on a delegate's asynchronous invocation. The caller's state is kept in
			// previousState, and the delegate is stored with it so EndResolve can complete the
			// same call. result.AsyncState is therefore the MyEventState, not the caller's
			// original object.
			ResolveProcedureAsyncStub cb = new ResolveProcedureAsyncStub(Resolve);
			MyEventState es = new MyEventState();
			es.previousState = asyncState;
			es.asyncResolveStub = cb;


			return cb.BeginInvoke(tokenGuid, number, callback, es);
		}

		public CContact EndResolve(IAsyncResult result)
		{
			// EndInvoke waits for Resolve to finish and rethrows any exception it raised.
			MyEventState es = (MyEventState)result.AsyncState;
			ResolveProcedureAsyncStub mydelegate = es.asyncResolveStub;
			CContact contact = mydelegate.EndInvoke(result);


			//Fin d'appel bien sur le thread client de la méthode async
			return contact;
		}


	}
}
