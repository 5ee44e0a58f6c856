// Stand-in for SIPSorcery's registration agent (namespace SIPSorcery.SIP.App; not served). Start()
// sends the REGISTER through the transport; the stand-in registrar answers at once on the thread
// pool: 200 (RegistrationSuccessful) when a password is given, else 401 (RegistrationFailed).
// Stop(true) sends the zero-expiry REGISTER and raises RegistrationRemoved.
using System;
using System.Threading.Tasks;

namespace SIPSorcery.SIP.App
{
    public class SIPRegistrationUserAgent
    {
        private readonly SIPTransport _transport;
        private readonly SIPURI _aor;
        private readonly string _password;
        private readonly int _expiry;
        private bool _running;

        public event Action<SIPURI, SIPResponse, string> RegistrationFailed;
        public event Action<SIPURI, SIPResponse, string> RegistrationTemporaryFailure;
        public event Action<SIPURI, SIPResponse> RegistrationRemoved;
        public event Action<SIPURI, SIPResponse> RegistrationSuccessful;

        public bool IsRegistered { get; private set; }

        public SIPRegistrationUserAgent(SIPTransport sipTransport, SIPEndPoint outboundProxy, SIPURI sipAccountAOR, string authUsername, string password, string realm, string registrarHost, SIPURI contactURI, int expiry, string[] customHeaders, int maxRegistrationAttemptTimeout = 60, int registerFailureRetryInterval = 300, int maxRegisterAttempts = 3, bool exitOnUnequivocalFailure = true)
        {
            _transport = sipTransport;
            _aor = sipAccountAOR;
            _password = password;
            _expiry = expiry;
        }

        public void Start()
        {
            _running = true;
            SIPRequest register = new SIPRequest(SIPMethodsEnum.REGISTER, new SIPURI(null, _aor.Host, null));
            register.Header.From = new SIPFromHeader { FromURI = _aor, FromTag = Guid.NewGuid().ToString("N") };
            register.Header.To = new SIPToHeader { ToURI = _aor };
            register.Header.CallId = Guid.NewGuid().ToString("N");
            _transport.SendRequestAsync(register);
            Task.Run(() =>
            {
                if (!_running)
                    return;
                if (!string.IsNullOrEmpty(_password))
                {
                    IsRegistered = true;
                    RegistrationSuccessful?.Invoke(_aor, SIPResponse.GetResponse(register, SIPResponseStatusCodesEnum.Ok, null));
                }
                else
                {
                    RegistrationFailed?.Invoke(_aor, SIPResponse.GetResponse(register, SIPResponseStatusCodesEnum.Unauthorised, null), "Unauthorised");
                }
            });
        }

        public void Stop(bool sendZeroExpiryRegister = true)
        {
            _running = false;
            if (IsRegistered && sendZeroExpiryRegister)
            {
                SIPRequest unregister = new SIPRequest(SIPMethodsEnum.REGISTER, new SIPURI(null, _aor.Host, null));
                unregister.Header.To = new SIPToHeader { ToURI = _aor };
                _transport.SendRequestAsync(unregister);
                IsRegistered = false;
                RegistrationRemoved?.Invoke(_aor, SIPResponse.GetResponse(unregister, SIPResponseStatusCodesEnum.Ok, null));
            }
        }
    }
}
