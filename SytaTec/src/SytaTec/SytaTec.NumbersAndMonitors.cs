/*
 * Exposes service entry points that turn dialed text into dialable numbers and that drive call
 * monitoring, call actions and virtual SIP registration for devices. Most device methods run the
 * same chain: InitContext loads per-request state from the token, InitDeviceContext loads the
 * device within the token's domain, then IsPhoneAuthorized and IsMyDevice, and only then is
 * CurrentMonitor called. The order matters because later checks and the monitor call read the
 * token, contact, defaultDevice and CurrentMonitor that earlier steps fill. Number normalization
 * sends a few fixed keywords to voicemail, URI or outgoing-number lookups and hands anything else
 * to the dialing plan for the contact's domain. Most failures return null, false, an empty string
 * or an EError value converted to int.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.Text.RegularExpressions;
using RaldaNo;
using DorsaLix;


namespace SytaTec
{
    public partial class SytaTec : IToolkitWebSvc
    {
        #region Méthodes

        #region Méthodes publiques\Queries

        #region NormalizeNumber
        /// <summary>
        /// Loads the caller's context from the token and then normalizes. The InitContext result is
        /// not checked, so NormalizeNumber runs with whatever contact and domain that call left in
        /// place.
        /// </summary>
        public string TWS_NormalizeNumber(string tokenGuid, string szTo)
        {
            //Rempli le context
            InitContext(tokenGuid, false, EWhereToExecute.None);
            //renvoi la valeurs du dialing plan
            return this.NormalizeNumber(szTo);
        }

        /// <summary>
        /// Resolves szTo in one of four ways. Two keywords give the contact's voicemail number. One
        /// keyword gives the contact's URI form. One keyword gives the user's current outgoing
        /// number, passed through the dialing plan. Any other text goes straight to the dialing
        /// plan. The contact must already be loaded by InitContext.
        /// </summary>
        public string NormalizeNumber(string szTo)
        {
            string guidDomainToLook = String.Empty;
            string srTo = String.Empty;
            // Trimming first lets " 123 " compare and normalize the same as "123" for the keyword
            // tests and the dialing plan. A null szTo throws here.
            szTo = szTo.Trim();

            if (
                szTo == StringTable.Strings.ImiAnnPyqJ(2950) ||
                szTo == StringTable.Strings.ImiAnnPyqJ(3062))
            {
                // Either voicemail keyword returns the number as given by getMyvmNumber, with no
                // dialing-plan pass.
                srTo = getMyvmNumber(contact.Guid);
            }
            else if (szTo == StringTable.Strings.ImiAnnPyqJ(2928))
            {
                srTo = NormalizeUri(contact.Guid);
            }
            else if (szTo == StringTable.Strings.ImiAnnPyqJ(3096))
            {
                // The outgoing number from the user controller is normalized below like a typed
                // number, so this branch returns the same form as the default branch.
                srTo = TWS_Context.CContext.Controllers.User.GetActualOutNumber(contact.Guid);
                // When no contact is loaded, the service-level domainGuid is used, so the dialing
                // plan always gets a domain.
                guidDomainToLook = contact != null ? contact.DomainGuid : domainGuid;
                srTo = TWS_Context.CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(guidDomainToLook,srTo);
            }
            else
            {
                // Plain input is normalized by the dialing plan's caller-to-PBX rules for the
                // contact's domain, or for the service domain when no contact is loaded.
                guidDomainToLook = contact != null ? contact.DomainGuid : domainGuid;
                srTo = TWS_Context.CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(guidDomainToLook,szTo);
            }

            return srTo;
        }

        /// <summary>
        /// Static filter that keeps a number pattern to digits, a single leading +, * or #, and
        /// parentheses. Square brackets become parentheses, so bracketed groups survive. It needs
        /// no context and can be called without a token.
        /// </summary>
        static public string NormalizeRegExp(string number)
        {
            string newNumber = "";

            //Accepte uniquement les chiffres, + * # ainsi que les regexp entre crochets. rien n'empeche par ailleur que des caractères puisse se répéter.

            if (string.IsNullOrEmpty(number))
            {
                // Null or empty input returns an empty string, never null.
                return "";
            }
            else if (number.IndexOf(StringTable.Strings.ImiAnnPyqJ(3118)) >= 0 || number.IndexOf(StringTable.Strings.ImiAnnPyqJ(3124)) == 0 || number.IndexOf(StringTable.Strings.ImiAnnPyqJ(3136)) == 0)
            {
                // Input that holds one table marker anywhere, or starts with either of two other
                // markers, skips the character filter. Both leading markers are removed wherever
                // they occur, and the rest is returned as is.
                number = number.Replace(StringTable.Strings.ImiAnnPyqJ(3124), String.Empty);
                number = number.Replace(StringTable.Strings.ImiAnnPyqJ(3136), String.Empty);
                return number;
            }
            else
            {
                // A table-supplied regular expression first removes its matches from the number.
                // Only then are brackets converted and characters filtered.
                number = Regex.Replace(number, StringTable.Strings.ImiAnnPyqJ(3150), "");

                // Brackets are turned into parentheses before the filter below, because the filter
                // only knows parentheses.
                number = number.Replace('[', '(').Replace(']', ')');

                for (int i = 0; i < number.Length; i++)
                {
                    // Trace with "+1[2]3*" at this point: the line above makes it "+1(2)3*". The
                    // loop keeps +, 1, (, 2, ), 3 and drops the trailing *, because +, * and # are
                    // kept only at index 0. The result is "+1(2)3". A "(" at index 0 is dropped
                    // too.
                    if (Char.IsDigit(number[i]) || (number[i] == '+' && i == 0) || (number[i] == '*' && i == 0) || (number[i] == '#' && i == 0) ||
                        (number[i] == '(' && i > 0) || (number[i] == ')' && i > 0))
                    {
                        newNumber += number[i].ToString();
                    }
                }

            }

            return newNumber;
        }
        #endregion

        #region NormlizeSMSNumber
        /// <summary>
        /// SMS entry point. The InitContext result is ignored, and the domain comes from the
        /// contact that call loads, so a missing contact throws here.
        /// </summary>
        public string TWS_NormalizeSMSNumber(string tokenGuid, string szTo)
        {
            InitContext(tokenGuid, false, EWhereToExecute.None);
            return this.NormalizeSMSNumber(contact.DomainGuid, szTo);
        }

        /// <summary>
        /// Hands the number to the dialing plan's SMS normalization for the given domain. It reads
        /// no per-request state, so the domain must be supplied by the caller.
        /// </summary>
        public string NormalizeSMSNumber(string guidDomain, string szTo)
        {
            return TWS_Context.CContext.Controllers.DialingPlan.NormlizeNumberForSms(guidDomain, szTo);
        }
        #endregion

        #region ResolveNumber

        /// <summary>
        /// Token overload. It fills the context and then uses the one-argument overload, which
        /// reads the loaded contact.
        /// </summary>
        public string TWS_ResolveNumber(string tokenGuid, string szTo)
        {
            InitContext(tokenGuid, false, EWhereToExecute.None);
            return TWS_ResolveNumber(szTo);
        }

        /// <summary>
        /// Resolves a number as the given user. When tokenGuid equals MAGIC_TOKEN, InitContext is
        /// skipped by short-circuit. Any other token must pass InitContext, or an empty string is
        /// returned. InitContextByUserGuid then loads that user's context before the number is
        /// resolved.
        /// </summary>
        public string TWS_ResolveNumberByUserGuid(string tokenGuid, string userGuid, string szTo)
        {
            if (tokenGuid != TWS_Context.CContext.Controllers.Tokens.MAGIC_TOKEN && !InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return String.Empty;
            InitContextByUserGuid(userGuid);
            return TWS_ResolveNumber(szTo);
        }
        /// <summary>
        /// Only the first voicemail keyword is handled here. Everything else, including the second
        /// voicemail keyword, goes to NormalizeNumber, which maps both keywords to the same
        /// voicemail lookup.
        /// </summary>
        public string TWS_ResolveNumber(string szTo)
        {
            string resultThreadEventNumber = String.Empty;
            szTo = szTo.Trim();
            if (szTo == StringTable.Strings.ImiAnnPyqJ(2950))
            {
                resultThreadEventNumber = getMyvmNumber(contact.Guid);
            }
            else
            {
                resultThreadEventNumber = NormalizeNumber(szTo);
            }
           
            return resultThreadEventNumber;
        }

        #endregion

        #region Gestion de l'alertage Web
        /// <summary>
        /// Each syslog and PDU trace call reassigns the shared CurrentMonitor from protocol and
        /// domain. Later calls that take no such arguments act on the monitor chosen last.
        /// </summary>
        public void TWS_StartSysLog(string domainGuid, string protocol, string Ip)
        {
            CurrentMonitor = getGenericMonitorByString(protocol, domainGuid);
            CurrentMonitor.StartSysLog(Ip);
        }

        /// <summary>
        /// Selects the monitor for this protocol and domain and stops its syslog output. No token
        /// is checked.
        /// </summary>
        public void TWS_StopSysLog(string domainGuid, string protocol)
        {
            CurrentMonitor = getGenericMonitorByString(protocol, domainGuid);
            CurrentMonitor.StopSysLog();
        }

        /// <summary>
        /// PDU tracing is started only when a monitor was found for the protocol and domain.
        /// Otherwise the call does nothing.
        /// </summary>
        public void TWS_StartPduTrace(string domainGuid, string protocol, string device)
        {
            CurrentMonitor = getGenericMonitorByString(protocol, domainGuid);
            if (CurrentMonitor != null)
            {
                CurrentMonitor.TWS_StartPduTrace(device);
            }
        }

        /// <summary>
        /// Like the start call, it first reassigns CurrentMonitor and skips the stop when no
        /// monitor matches.
        /// </summary>
        public void TWS_StopPduTrace(string domainGuid, string protocol)
        {
            CurrentMonitor = getGenericMonitorByString(protocol, domainGuid);
            if (CurrentMonitor != null)
            {
                CurrentMonitor.TWS_StopPduTrace();
            }
        }

        /// <summary>
        /// Takes no domain or protocol. It acts on whatever CurrentMonitor an earlier call
        /// selected, and does nothing if none is set.
        /// </summary>
        public void TWS_StartRawPduTrace()
        {
            if (CurrentMonitor != null)
            {
                CurrentMonitor.TWS_StartRawPduTrace();
            }

        }

        /// <summary>
        /// Stops raw tracing on the currently selected monitor, if any, with the same dependency on
        /// an earlier selection.
        /// </summary>
        public void TWS_StopRawPduTrace()
        {
            if (CurrentMonitor != null)
            {
                CurrentMonitor.TWS_StopRawPduTrace();
            }
        }


        public String TWS_WaitForGenericEvent(string tokenGuid)
        {
            return null;
        }


        /// <summary>
        /// Fonction renvoyant un GenericEvent contenant un GenericServerEvent
        /// </summary>
        /// <seealso cref="CGenericEvent"/>
        /// 
        public CGenericEvent TWs_WaitForGenricEvent()
        {
            // Création des objets des classes génériques.
            CGenericEvent testEvent = new CGenericEvent();
            // The event is built fresh on every call with fixed message and reason text from the
            // string table. No monitor or queue is read, so every call returns equal content.
            CGenericServerEvent serverEvent = new CGenericServerEvent();
            serverEvent.message = StringTable.Strings.ImiAnnPyqJ(3208);
            serverEvent.reason = StringTable.Strings.ImiAnnPyqJ(3230);
            testEvent.genericServerEvent = serverEvent;
            return testEvent;
        }
        #endregion

        #region Méthode relative à la supervision par device
        /// <summary>
        /// Fonction de Query d'une connexion active d'un device parmis tous ceux surveillé par TWS, indépendemment du token
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szDevice">Nom du device à query</param>
        public CGenericConnection TWS_QueryConnection(string tokenGuid, string szDevice, string szCall)
        {

            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok) return null;

            if (!IsMyDevice(szDevice)) return null;
            return null;
        }

        /// <summary>
        /// Fonction de Query d'une connexion d'un device parmis tous ceux surveillé par TWS, indépendemment du token
        /// </summary>
        public CGenericConnection TWS_QueryConnectionActiveFromAllDomain(string szDevice)
        {
            // No token, device context or ownership check is made. The answer comes straight from
            // CurrentMonitor, which must have been set by an earlier call in this instance.
            return CurrentMonitor.GetActiveConnection(szDevice);
        }



        /// <summary>
        /// Fonction de Query pour toutes les connexions d'un device appartenant au token et au device en paramètre
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szDevice">Nom du device à query</param>
        public CGenericConnection[] TWS_QueryConnectionsByDevice(string tokenGuid, string szDevice)
        {
            InitContext(tokenGuid, true, EWhereToExecute.None);

            if (!IsMyDevice(szDevice)) return null;
            return null;
        }

        /// <summary>
        /// Fonction de query d'un ensemble de Call CallObject 
        /// </summary>
        /// <param name="tokenGuid">Token de l'application appellé</param>
        /// <param name="szDevice">Device TAPI</param>
        public CGenericCCo[] TWS_QueryCCosByDevice(string tokenGuid, string szDevice)
        {
            // A failed token yields null before any device state is touched.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return null;

            // The device context is loaded only when InitContext produced a token, and inside that
            // token's domain. If it fails, the query ends with null.
            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return null;

            // The last argument to IsPhoneAuthorized is false in every call in this file.
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return null;
            }

            // The ownership check runs last and confirms that the device belongs to the loaded
            // context before the monitor is queried.
            if (!IsMyDevice(szDevice)) return null;

            // Returns the monitor's set of call objects for the device as it gives them.
            return CurrentMonitor.QueryGenericCCosByDevice(szDevice);
        }

        /// <summary>
        /// Fonction de query d'un ensemble de Call CallObject basée sur le device par défaut
        /// </summary>
        /// <param name="tokenGuid">Token de l'application appellé</param>
        public CGenericCCo[] TWS_QueryCCosByDefaultDevice(string tokenGuid)
        {
            // Default-device variant. It skips the device context, authorization and ownership
            // checks, and uses the defaultDevice left by InitContext. If that is null or empty,
            // the result is null.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return null;

            if (string.IsNullOrEmpty(defaultDevice))
                return null;

            return CurrentMonitor.QueryGenericCCosByDevice(defaultDevice);
        }

        /// <summary>
        /// Fonction de Query pour obtenir la connexion active d'un device appartenant au token et au device en paramètre
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szDevice">Nom du device à query</param>
        /// <returns>Retourne la connexion active du device</returns>
        public CGenericConnection TWS_GetActiveConnection(string tokenGuid, string szDevice)
        {
            // Same guard chain as the call-object query: token, device context, authorization,
            // ownership. Each failure gives null.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return null;

            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return null;

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return null;
            }

            if (!IsMyDevice(szDevice)) return null;

            // Returns whatever connection the monitor reports as active for the device, which may
            // be null.
            return CurrentMonitor.GetActiveConnection(szDevice);
        }

        /// <summary>
        /// Same guard chain, returning the active call object instead of the connection.
        /// </summary>
        public CGenericCCo TWS_GetActiveCCo(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return null;

            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return null;

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return null;
            }

            if (!IsMyDevice(szDevice)) return null;

            return CurrentMonitor.GetActiveCCo(szDevice);
        }


        /// <summary>
        /// Fonction de récupération du VMNumber d'un Device
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szDevice">Nom du device à query</param>
        /// <returns>Retourne le VMMNumber du device passé en paramètre</returns>
        public string TWS_GetDevicevmNumber(string tokenGuid, string szDevice)
        {
            // Token and ownership failures return an empty string, while a failed device context
            // returns null. No IsPhoneAuthorized check is made.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return String.Empty;

            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return null;

            if (!IsMyDevice(szDevice)) return String.Empty;

            return CurrentMonitor.GetDevicevmNumber(szDevice);
        }

        /// <summary>
        /// Fonction qui visualise le prochain call effectué sur DEVICE
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szDevice">Device TAPI</param>
        /// <param name="szAction">Action à effectuer</param>
        public bool TWS_SetNextActionCall(string tokenGuid, string szCall, string szDevice, string szAction)
        {
            // Records szAction against szCall on the device in the monitor. TWS_ExecNextActionCall
            // later reads it back with the same call and device.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return false;

            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return false;

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return false;
            }

            if (!IsMyDevice(szDevice)) return false;

            // Any exception from the monitor becomes false, so callers only see success or
            // failure.
            try
            {
                CurrentMonitor.SetNextActionCall(szCall, szDevice, szAction);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Active-call variant. No call id is passed, and the monitor ties the action to the
        /// device's active call. TWS_ExecNextActionCallActive is its counterpart.
        /// </summary>
        public bool TWS_SetNextActionCallActive(string tokenGuid, string szDevice, string szAction)
        {
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return false;

            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return false;

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return false;
            }

            if (!IsMyDevice(szDevice)) return false;

            try
            {
                CurrentMonitor.SetNextActionCallActive(szDevice, szAction);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Fonction qui execute l'action préalablement configurée pour le prochain appel sortit de DEVICE
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szDevice">>Device TAPI</param>
        /// <param name="szTo">>Destinataire de l'appel à effectuer</param>
        public bool TWS_ExecNextActionCall(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            // Runs the action stored earlier by TWS_SetNextActionCall, using szTo as the
            // destination.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return false;

            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return false;

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return false;
            }

            if (!IsMyDevice(szDevice)) return false;

            try
            {
                string OUELOU;
                // A null result means no action was stored. Nothing is done, and the method still
                // returns true.
                if ((OUELOU = CurrentMonitor.GetNextActionCall(szCall, szDevice)) != null)
                {
                    // Three table keywords pick divert, consultation call or single-step transfer.
                    // An unknown stored action is ignored, and the method still returns true.
                    if (OUELOU == StringTable.Strings.ImiAnnPyqJ(3242))
                    {
                        // The return value of the chosen action is discarded, so true here means
                        // only that dispatch did not throw.
                        this.TWS_DivertCall(tokenGuid, szCall, szDevice, szTo);
                    }

                    else if (OUELOU == StringTable.Strings.ImiAnnPyqJ(3266))
                    {
                        this.TWS_ConsultationCall(tokenGuid, szCall, szDevice, szTo);
                    }
                    
                    else if (OUELOU == StringTable.Strings.ImiAnnPyqJ(3302))
                    {
                        this.TWS_SingleStepTrans(tokenGuid, szCall, szDevice, szTo);
                    }
                    

                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Active-call counterpart of TWS_ExecNextActionCall. The action comes from
        /// GetNextActionCallActive.
        /// </summary>
        public bool TWS_ExecNextActionCallActive(string tokenGuid, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return false;

            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return false;

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return false;
            }
            
            if (!IsMyDevice(szDevice)) return false;

            try
            {
                string OUELOU;
                // The call id is read from the active connection only after an action is found, so
                // it reflects the call active at execution time.
                if ((OUELOU = CurrentMonitor.GetNextActionCallActive(szDevice)) != null)
                {
                    if (OUELOU == StringTable.Strings.ImiAnnPyqJ(3242))
                    {
                        // If GetActiveConnection returns null, reading m_connectionId throws, and
                        // the catch below turns that into false.
                        this.TWS_DivertCall(tokenGuid, CurrentMonitor.GetActiveConnection(szDevice).m_connectionId, szDevice, szTo);
                    }

                    else if (OUELOU == StringTable.Strings.ImiAnnPyqJ(3266))
                    {
                        this.TWS_ConsultationCall(tokenGuid, CurrentMonitor.GetActiveConnection(szDevice).m_connectionId, szDevice, szTo);
                    }
                    else if (OUELOU == StringTable.Strings.ImiAnnPyqJ(3302))
                    {
                        this.TWS_SingleStepTrans(tokenGuid, CurrentMonitor.GetActiveConnection(szDevice).m_connectionId, szDevice, szTo);
                    }

                }
                return true;

            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Envoi d'un message UDP au web client
        /// </summary>
        /// <param name="tokenGuid">Token</param>
        /// <param name="szDevice">Device concerné</param>
        /// <param name="szSender">Emmeteur du message</param>
        /// <param name="szMessage">Corps du message</param>
        /// <param name="szApp">Cible du message</param>
        /// <returns></returns>
        public bool TWS_SendUdpMessage(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp)
        {
            // Passes the sender, message and target app to the monitor for the device. Unlike most
            // device methods here, there is no IsMyDevice check.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return false;

            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return false;

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return false;
            }

            try
            {
                CurrentMonitor.WebClientSendUdpMessage(szDevice, szSender, szMessage, szApp);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fonction de démarrage de l'envoi des events web
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szApp">Non de l'application cliente</param>
        /// <param name="szDevice">Device TAPI</param>
        public int TWS_WebStartMonitor(string tokenGuid, string szApp, string szDevice)
        {
            // Starts web event delivery and returns an EError code as int, either VoIP monitoring
            // with a client IP and port or CTI monitoring by device or by token.
            EError eResult = 0;

            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return Convert.ToInt32(EError.ERR_INVALID_TOKEN);

            if (token != null)
            {
                // A failed device context returns the error parsed from its message text, not a
                // fixed code.
                CResult res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!res.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res.ErrorMessage));
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);
            }

            // A null szDevice is replaced by defaultDevice only now, so the checks above saw the
            // original value.
            if (szDevice == null)
                szDevice = defaultDevice;

            if (!IsMyDevice(szDevice)) return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);
            try
            {
                // Because && binds tighter than ||, the VoIP path is taken either whenever the
                // media protocol is IFSOFTPHONE, or when szApp is the table keyword and the
                // instance either has the table default device or AllowAllDevices.
                if (mediaProtocol == EMediaProtocol.IFSOFTPHONE ||
                    szApp == StringTable.Strings.ImiAnnPyqJ(3344) && (defaultDevice == StringTable.Strings.ImiAnnPyqJ(1374) || AllowAllDevices))
                {
                    String ClientAddressIP = GetClientIpAddress();
                    // When the client address equals a table value, the host's own addresses are
                    // used instead.
                    if (ClientAddressIP == StringTable.Strings.ImiAnnPyqJ(2724))
                    {
                        // On est en multi poste, on ne connait pas l'ip du poste et on prend
                        // l'ip de la première carte reseau
                        IPAddress ip = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0];

                        // With more than one local address, a host name from the string table is
                        // resolved instead. If that lookup throws, the first local address is
                        // kept.
                        if (Dns.GetHostEntry(Dns.GetHostName()).AddressList.Length > 1)
                        {
                            String szDbgHelpAddress = StringTable.Strings.ImiAnnPyqJ(3364);
                            try
                            {
                                ip = Dns.GetHostEntry(szDbgHelpAddress).AddressList[0];
                            }
                            catch (Exception)
                            {
                            }
                        }
                        ClientAddressIP = ip.ToString();
                    }

                    // A non-empty deviceIp from the loaded context overrides any address found
                    // above.
                    if (deviceIp != null && deviceIp != String.Empty)
                    {
                        ClientAddressIP = deviceIp;
                    }

                    // The VoIP monitor gets the chosen address and monitorPort, with fixed table
                    // values for the app and another argument, and a numeric argument of 20.
                    eResult = CurrentMonitor.WebStartVoipMonitor(StringTable.Strings.ImiAnnPyqJ(3390), szDevice, ClientAddressIP, monitorPort, StringTable.Strings.ImiAnnPyqJ(3408), 20);

                    // This condition is the exact negation of the keyword half of the VoIP test.
                    // The start event is sent to the contact only when the path was entered
                    // through the IFSOFTPHONE protocol test.
                    if (contact != null && (szApp != StringTable.Strings.ImiAnnPyqJ(3344) || defaultDevice != StringTable.Strings.ImiAnnPyqJ(1374) && !AllowAllDevices))
                    {
                        // Envoi d'un événement pour le StartVoip
                        CurrentMonitor.SendMessageEvent(contact.Guid, StringTable.Strings.ImiAnnPyqJ(3424), StringTable.Strings.ImiAnnPyqJ(3452), StringTable.Strings.ImiAnnPyqJ(3478) + ClientAddressIP + StringTable.Strings.ImiAnnPyqJ(3666) + monitorPort.ToString() + StringTable.Strings.ImiAnnPyqJ(3724));
                    }

                }
                else
                {
                    // CTI path. Only the table app keyword in default-device or all-devices mode
                    // is monitored per device. Every other case is monitored per token.
                    if (szApp == StringTable.Strings.ImiAnnPyqJ(3390))
                    {
                        if (defaultDevice == StringTable.Strings.ImiAnnPyqJ(1374) || AllowAllDevices)
                            eResult = CurrentMonitor.WebStartCTIMonitor(szApp, szDevice);
                        else
                            // Démarrage d'un monitoring CTI
                            eResult = CurrentMonitor.WebStartCTIMonitorByToken(tokenGuid, szApp);
                    }
                    else
                        eResult = CurrentMonitor.WebStartCTIMonitorByToken(tokenGuid, szApp);

                }
            }
            catch (Exception)
            {
                // Any exception from the monitor is reported as ERR_UNKNOWN_CLIENT instead of
                // being thrown.
                eResult = EError.ERR_UNKNOWN_CLIENT;
            }

            return Convert.ToInt32(eResult);
        }

        /// <summary>
        /// Fonction de démarrage de l'envoi des events web pour tous les posteclient
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szApp">Non de l'application cliente</param>
        public int WebStartCTIMonitorByToken(string tokenGuid, string szApp)
        {
            // Token-only CTI start. No device context, authorization or ownership is checked, and
            // the monitor works from the token.
            EError eResult = 0;

            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return Convert.ToInt32(EError.ERR_INVALID_TOKEN);

            try
            {
                eResult = CurrentMonitor.WebStartCTIMonitorByToken(tokenGuid, szApp);
            }
            catch (Exception)
            {
                eResult = EError.ERR_UNKNOWN_CLIENT;
            }

            return Convert.ToInt32(eResult);
        }

        /// <summary>
        /// Fonction d'arrêt de l'envoi des events web
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szApp">Non de l'application cliente</param>
        public int TWS_WebStopMonitor(string tokenGuid, string szApp, string szDevice)
        {
            // Mirrors the CTI branch of TWS_WebStartMonitor, choosing per-device or per-token stop
            // with the same test. There is no separate VoIP stop branch here.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return Convert.ToInt32(EError.ERR_INVALID_TOKEN);

            if (token != null)
            {
                CResult res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!res.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res.ErrorMessage));
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);
            }

            if (!IsMyDevice(szDevice)) return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);

            EError eResult;

            try
            {
                // Same device-versus-token rule as the start call, so a stop should reach the same
                // monitoring that the matching start created.
                if (szApp == StringTable.Strings.ImiAnnPyqJ(3390))
                {
                    if (defaultDevice == StringTable.Strings.ImiAnnPyqJ(1374) || AllowAllDevices)
                        eResult = CurrentMonitor.WebStopCTIMonitor(szApp, szDevice);
                    else
                        eResult = CurrentMonitor.WebStopCTIMonitorByToken(tokenGuid, szApp);
                }
                else
                    eResult = CurrentMonitor.WebStopCTIMonitorByToken(tokenGuid, szApp);
            }
            catch
            {
                eResult = EError.ERR_UNKNOWN_CLIENT;
            }

            return Convert.ToInt32(eResult);
        }

        /// <summary>
        /// Fonction d'arrête totalement le monitoring pour un device donné
        /// Cette fonction ne sera appelée uniquement par l'admin
        /// </summary>
        /// <returns></returns>
        public bool TWS_StopMonitor(string tokenGuid, string szDevice)
        {
            // Returns true only when the monitor reports ERR_NONE. Every guard failure and every
            // other error code gives false.
            EError eResult = 0;

            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return false;

            if ((token != null) && !InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
                return false;

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return false;
            }

            if (!IsMyDevice(szDevice)) return false;
            else eResult = CurrentMonitor.StopMonitor(szDevice);

            if (eResult == EError.ERR_NONE)
                return true;
            return false;
        }

        /// <summary>
        /// Fonction de reset du monitoring pour un device donné
        /// </summary>
        /// <param name="tokenGuid">Token de l'application</param>
        /// <param name="szDevice">Device TAPI</param>
        /// <returns></returns>
        public int TWS_WebResetDeviceMonitor(string tokenGuid, string szDevice)
        {
            // Resets per-token CTI monitoring for the fixed table app keyword. szDevice is used
            // only in the authorization and ownership checks, and no device context is loaded.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return Convert.ToInt32(EError.ERR_INVALID_TOKEN);

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);
            }

            if (!IsMyDevice(szDevice)) return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);

            return (int)CurrentMonitor.WebResetCTIMonitorByToken(tokenGuid, StringTable.Strings.ImiAnnPyqJ(3390));
        }
        #endregion

        #region Méthodes relatives au service voip

        /// <summary>
        /// Fonction d'enregsitrement d'un device virutel pour la communication vocale
        /// </summary>
        /// <param name="tokenGuid"></param>
        /// <param name="szApp"></param>
        /// <param name="szDevice"></param>
        /// <returns></returns>
        public int TWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice)
        {
            // Registers a virtual SIP device for voice. Both context calls get the IFSIPFromPJSIP
            // execution target instead of None, and no IsPhoneAuthorized check is made.
            EError eResult = 0;

            if (!InitContext(tokenGuid, true, EWhereToExecute.IFSIPFromPJSIP).Ok)
                return Convert.ToInt32(EError.ERR_INVALID_TOKEN);

            if (token != null)
            {
                CResult res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.IFSIPFromPJSIP, null);
                if (!res.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res.ErrorMessage));
            }

            // A null device falls back to defaultDevice after the device context was loaded with
            // the null value.
            if (szDevice == null)
                szDevice = defaultDevice;

            if (!IsMyDevice(szDevice)) return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);

            //Enregistrement du device virutel IFSIP
            try
            {
                // Any exception during registration becomes ERR_UNKNOWN_CLIENT.
                eResult = CurrentMonitor.WebRegisterVirtualSip(szApp, szDevice);
            }
            catch (Exception)
            {
                eResult = EError.ERR_UNKNOWN_CLIENT;
            }

            return Convert.ToInt32(eResult);
        }

        /// <summary>
        /// Fonction de désenregistrement d'un device virutel pour la communication vocale
        /// </summary>
        /// <param name="tokenGuid"></param>
        /// <param name="szApp"></param>
        /// <param name="szDevice"></param>
        /// <returns></returns>
        public int TWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice)
        {
            // Unregistration counterpart with the same execution target, fallback and error
            // mapping as TWS_WebRegisterVirtualSip.
            EError eResult = 0;

            if (!InitContext(tokenGuid, true, EWhereToExecute.IFSIPFromPJSIP).Ok)
                return Convert.ToInt32(EError.ERR_INVALID_TOKEN);

            if (token != null)
            {
                CResult res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.IFSIPFromPJSIP, null);
                if (!res.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res.ErrorMessage));
            }

            if (szDevice == null)
                szDevice = defaultDevice;

            if (!IsMyDevice(szDevice)) return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);

            //Désenregistrement du device virutel IFSIP
            try
            {
                eResult = CurrentMonitor.WebUnRegisterVirtualSip(szApp, szDevice);
            }
            catch (Exception)
            {
                eResult = EError.ERR_UNKNOWN_CLIENT;
            }

            return Convert.ToInt32(eResult);
        }

        /// <summary>
        /// Fonction permettant d'envoyer 1 ou plusieurs DTMF sur l'appel en cours
        /// </summary>
        /// <param name="tokenGuid"></param>
        /// <param name="szDevice"></param>
        /// <param name="szDTMF"></param>
        /// <returns></returns>
        public int TWS_ActionSendDTMFActiveCall(string tokenGuid, string szDevice, string szDTMF)
        {
            // Sends the DTMF string on the device's active call after the full guard chain.
            // Monitor exceptions are not caught here.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return Convert.ToInt32(EError.ERR_INVALID_TOKEN);

            if (token != null)
            {
                CResult res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!res.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res.ErrorMessage));
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);
            }

            if (!IsMyDevice(szDevice)) return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);

            return (int)CurrentMonitor.ActionSendDTMFCallActive(szDevice, szDTMF);
        }

        /// <summary>
        /// Fonction permettant de répondre à un appel entrant
        /// </summary>
        /// <param name="tokenGuid"></param>
        /// <param name="szCall"></param>
        /// <param name="szDevice"></param>
        /// <returns></returns>
        public int TWS_AcceptOfferingCall(string tokenGuid, string szCall, string szDevice)
        {
            // Answers an offering call with the IfSIPCallAnswerFromCaller execution target for
            // both context loads, then asks the monitor to accept szCall on the device.
            if (!InitContext(tokenGuid, true, EWhereToExecute.IfSIPCallAnswerFromCaller).Ok)
                return Convert.ToInt32(EError.ERR_INVALID_TOKEN);

            if (token != null)
            {
                CResult res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.IfSIPCallAnswerFromCaller, null);
                if (!res.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res.ErrorMessage));
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            { // Token not allowed
                return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);
            }

            if (!IsMyDevice(szDevice)) return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);

            return (int)CurrentMonitor.AcceptOfferingCall(szCall, szDevice);
        }

        /// <summary>
        /// Fonction d'alternate (permet de switcher le call en cours et celui en attente)
        /// </summary>
        /// <param name="tokenGuid"></param>
        /// <param name="szActiveDev"></param>
        /// <param name="szActiveCall"></param>
        /// <param name="szHeldDev"></param>
        /// <param name="szHeldCall"></param>
        /// <returns></returns>
        public int TWS_AlternateCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            // Swaps the active and held calls. Authorization and ownership are checked for
            // szActiveDev only, and szHeldDev is passed through unchecked.
            if (!InitContext(tokenGuid, true, EWhereToExecute.None).Ok)
                return Convert.ToInt32(EError.ERR_INVALID_TOKEN);

            if (!IsPhoneAuthorized(tokenGuid, szActiveDev, false))
            { // Token not allowed
                return Convert.ToInt32(EError.ERR_CLIENT_NOT_SUPERVISED);
            }

            // An ownership failure here returns -1, not an EError value as in the other
            // int-returning methods.
            if (!IsMyDevice(szActiveDev))
                return -1;

            return (int)CurrentMonitor.AlternateCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
        }

        #endregion


        #endregion

        #endregion
    }
}
