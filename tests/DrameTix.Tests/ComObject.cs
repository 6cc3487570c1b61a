using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace DrameTix.Tests
{
    /// <summary>
    /// An object of one of a COM library's interfaces (X_TRADER's, the exchange gateway's) that
    /// answers each call by the member's name, for the providers whose COM objects can't be
    /// created here.
    /// </summary>
    internal class ComObject : RealProxy
    {
        private readonly Func<string, object[], object> answer;

        private ComObject(Type type, Func<string, object[], object> answer) : base(type)
        {
            this.answer = answer;
        }

        public static T Of<T>(Func<string, object[], object> answer)
        {
            return (T)new ComObject(typeof(T), answer).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage message)
        {
            IMethodCallMessage call = (IMethodCallMessage)message;
            return new ReturnMessage(answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
        }
    }
}
