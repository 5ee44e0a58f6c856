// Stand-in for pjsua2's Endpoint (the SWIG binding of the native PJSIP stack, not served here).
// It keeps the accounts and calls of the process and plays the far end of every SIP exchange:
// registrations are accepted, outgoing calls are answered at once, and the simulate* methods let a
// caller (a test, a tool) raise what a remote party would do: an incoming INVITE, a hang-up, a
// DTMF digit. No SIP goes on the wire.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace pjsip
{
    public class AudDevManager
    {
        public bool NullDev { get; private set; }
        public void setNullDev() { NullDev = true; }
    }

    public class Endpoint : IDisposable
    {
        private static Endpoint _instance;
        private int _nextCallId = -1;
        private int _nextAccountId = -1;
        private int _nextTransportId = -1;
        private readonly AudDevManager _audDevManager = new AudDevManager();
        internal readonly ConcurrentDictionary<int, Call> calls = new ConcurrentDictionary<int, Call>();
        internal readonly ConcurrentDictionary<int, Account> accounts = new ConcurrentDictionary<int, Account>();

        public bool Created { get; private set; }
        public bool Started { get; private set; }
        public EpConfig Config { get; private set; }
        public ConcurrentDictionary<int, TransportConfig> Transports { get; } = new ConcurrentDictionary<int, TransportConfig>();

        public Endpoint()
        {
            _instance = this;
        }

        public static Endpoint instance()
        {
            if (_instance == null)
                throw new InvalidOperationException("pjsua2 Endpoint not created");
            return _instance;
        }

        internal static Endpoint current()
        {
            if (_instance == null)
                _instance = new Endpoint();
            return _instance;
        }

        public void libCreate() { Created = true; }
        public void libInit(EpConfig prmEpConfig) { Config = prmEpConfig; }
        public void libStart() { Started = true; }

        public void libDestroy()
        {
            foreach (Call c in calls.Values)
                c.dropped();
            calls.Clear();
            accounts.Clear();
            Transports.Clear();
            Started = false;
            Created = false;
        }

        public bool libIsThreadRegistered() { return true; }
        public void libRegisterThread(string name) { }

        public int transportCreate(pjsip_transport_type_e type, TransportConfig cfg)
        {
            int id = Interlocked.Increment(ref _nextTransportId);
            Transports[id] = cfg;
            return id;
        }

        public AudDevManager audDevManager() { return _audDevManager; }

        internal int newCallId() { return Interlocked.Increment(ref _nextCallId); }
        internal int newAccountId() { return Interlocked.Increment(ref _nextAccountId); }

        public Call findCall(int callId)
        {
            Call c;
            return calls.TryGetValue(callId, out c) ? c : null;
        }

        /// <summary>
        /// Far end: an INVITE reaches the account. wholeMsg is the received request as text. The
        /// account's onIncomingCall runs with the new call id, which is returned.
        /// </summary>
        public int simulateIncomingCall(Account acc, string wholeMsg)
        {
            OnIncomingCallParam prm = new OnIncomingCallParam();
            prm.callId = newCallId();
            prm.rdata.wholeMsg = wholeMsg;
            acc.pendingIncoming[prm.callId] = wholeMsg;
            acc.onIncomingCall(prm);
            return prm.callId;
        }

        /// <summary>
        /// Far end: an INVITE for toUser reaches the account whose idUri names that user (as
        /// sip:user@host). Returns the new call id, or -1 when no account has that user.
        /// </summary>
        public int simulateIncomingCall(string toUser, string wholeMsg)
        {
            foreach (Account acc in accounts.Values)
            {
                string uri = acc.Config?.idUri ?? "";
                if (uri.StartsWith("sip:" + toUser + "@", StringComparison.OrdinalIgnoreCase))
                    return simulateIncomingCall(acc, wholeMsg);
            }
            return -1;
        }

        /// <summary>Far end: the remote party hangs up (BYE).</summary>
        public void simulateRemoteHangup(int callId)
        {
            Call c = findCall(callId);
            if (c != null)
                c.disconnect("BYE");
        }

        /// <summary>Far end: the remote party sends a DTMF digit.</summary>
        public void simulateDtmf(int callId, string digit)
        {
            Call c = findCall(callId);
            if (c != null)
            {
                OnDtmfDigitParam prm = new OnDtmfDigitParam();
                prm.digit = digit;
                prm.duration = 160;
                prm.method = pjsua_dtmf_method.PJSUA_DTMF_METHOD_RFC2833;
                c.onDtmfDigit(prm);
            }
        }

        public void Dispose() { }
    }
}
