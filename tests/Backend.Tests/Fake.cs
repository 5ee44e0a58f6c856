using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Backend.Tests
{
    /// <summary>An interface whose calls all go to one handler.</summary>
    internal class Fake<T> : RealProxy
    {
        readonly Func<IMethodCallMessage, object> _handler;
        Fake(Func<IMethodCallMessage, object> handler) : base(typeof(T)) { _handler = handler; }
        public static T Create(Func<IMethodCallMessage, object> handler) => (T)new Fake<T>(handler).GetTransparentProxy();
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            return new ReturnMessage(_handler(call), null, 0, call.LogicalCallContext, call);
        }
    }
}
