// Stand-in for pjsua2's Account (the SWIG binding of the native PJSIP stack, not served here).
// create() registers at once: the stand-in registrar answers 200 when the account has a
// registrar URI and credentials, 401 when it has a registrar but no credentials; onRegState is
// raised on the calling thread.
using System;
using System.Collections.Concurrent;

namespace pjsip
{
    public class Account : IDisposable
    {
        private int _id = -1;
        internal readonly ConcurrentDictionary<int, string> pendingIncoming = new ConcurrentDictionary<int, string>();

        public AccountConfig Config { get; private set; }

        public Account() { }

        public void create(AccountConfig acc_cfg) { create(acc_cfg, false); }

        public void create(AccountConfig acc_cfg, bool make_default)
        {
            Endpoint ep = Endpoint.current();
            Config = acc_cfg;
            _id = ep.newAccountId();
            ep.accounts[_id] = this;

            if (!string.IsNullOrEmpty(acc_cfg.regConfig.registrarUri))
            {
                OnRegStateParam prm = new OnRegStateParam();
                prm.code = acc_cfg.sipConfig.authCreds.Count > 0 ? 200 : 401;
                prm.reason = prm.code == 200 ? "OK" : "Unauthorized";
                prm.expiration = prm.code == 200 ? (int)acc_cfg.regConfig.timeoutSec : 0;
                onRegState(prm);
            }
        }

        public int getId() { return _id; }
        public bool isValid() { return _id >= 0; }

        public void shutdown()
        {
            Account a;
            if (_id >= 0)
                Endpoint.current().accounts.TryRemove(_id, out a);
            _id = -1;
        }

        public virtual void onRegState(OnRegStateParam prm) { }
        public virtual void onIncomingCall(OnIncomingCallParam prm) { }
        public virtual void onIncomingSubscribe(OnIncomingSubscribeParam prm) { }

        public void Dispose() { shutdown(); }
    }
}
