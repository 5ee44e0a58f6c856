// Stand-in for SIPSorcery's registration agent (namespace SIPSorcery.SIP.App; not served). Start()
// sends the REGISTER (the contact URI with its expiry) to the registrar through the transport; the
// registrar's final answer raises RegistrationSuccessful (2xx) or RegistrationFailed. Stop(true)
// sends the zero-expiry REGISTER and raises RegistrationRemoved. No retries, no authentication.
using System;
using System.Threading.Tasks;

namespace SIPSorcery.SIP.App
{
    public class SIPRegistrationUserAgent
    {
        private readonly SIPTransport _transport;
        private readonly SIPURI _aor;
        private readonly SIPURI _contact;
        private readonly int _expiry;
        private readonly string _callId = Guid.NewGuid().ToString("N");
        private int _cseq;
        private bool _stopping;

        public event Action<SIPURI, SIPResponse, string> RegistrationFailed;
        public event Action<SIPURI, SIPResponse, string> RegistrationTemporaryFailure;
        public event Action<SIPURI, SIPResponse> RegistrationRemoved;
        public event Action<SIPURI, SIPResponse> RegistrationSuccessful;

        public bool IsRegistered { get; private set; }

        public SIPRegistrationUserAgent(SIPTransport sipTransport, SIPEndPoint outboundProxy, SIPURI sipAccountAOR, string authUsername, string password, string realm, string registrarHost, SIPURI contactURI, int expiry, string[] customHeaders, int maxRegistrationAttemptTimeout = 60, int registerFailureRetryInterval = 300, int maxRegisterAttempts = 3, bool exitOnUnequivocalFailure = true)
        {
            _transport = sipTransport;
            _aor = sipAccountAOR;
            _contact = contactURI;
            _expiry = expiry;
            _transport.SIPTransportResponseReceived += OnResponse;
        }

        private Task OnResponse(SIPEndPoint local, SIPEndPoint remote, SIPResponse response)
        {
            if (response.Header.CallId != _callId || response.Status < SIPResponseStatusCodesEnum.Ok)
                return Task.FromResult(0);
            if (response.Status >= SIPResponseStatusCodesEnum.MovedTemporarily)
                RegistrationFailed?.Invoke(_aor, response, response.ReasonPhrase);
            else if (IsRegistered = !_stopping)
                RegistrationSuccessful?.Invoke(_aor, response);
            else
                RegistrationRemoved?.Invoke(_aor, response);
            return Task.FromResult(0);
        }

        private void Register(int expiry)
        {
            SIPRequest register = new SIPRequest(SIPMethodsEnum.REGISTER, new SIPURI(null, _aor.Host, null));
            register.Header.From = new SIPFromHeader { FromURI = _aor, FromTag = Guid.NewGuid().ToString("N") };
            register.Header.To = new SIPToHeader { ToURI = _aor };
            register.Header.CallId = _callId;
            register.Header.CSeq = ++_cseq;
            register.Header.Contact = "<" + _contact + ">;expires=" + expiry;
            _transport.SendRequestAsync(register);
        }

        public void Start()
        {
            _stopping = false;
            Register(_expiry);
        }

        public void Stop(bool sendZeroExpiryRegister = true)
        {
            if (IsRegistered && sendZeroExpiryRegister)
            {
                _stopping = true;
                Register(0);
            }
        }
    }
}
