using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;

namespace TestSupport
{
    /// <summary>
    /// Stands in for a REST back-end service interface: records each call (name and arguments) and
    /// answers it as succeeded, with the response the test gives for that method name, if any.
    /// </summary>
    public class RecordingApi<TService> : RealProxy where TService : class
    {
        public List<object[]> Calls { get; } = new List<object[]>();
        public Dictionary<string, object> Responses { get; } = new Dictionary<string, object>();

        public RecordingApi() : base(typeof(TService)) { }

        public TService Service => (TService)GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            var record = new List<object> { method.Name };
            record.AddRange(call.Args);
            Calls.Add(record.ToArray());

            // Task<WebApiResponse<T>>: a succeeded envelope holding the given response.
            Type envelope = method.ReturnType.GetGenericArguments()[0];
            object reply = Activator.CreateInstance(envelope);
            envelope.GetProperty("IsSucceded").SetValue(reply, true);
            if (Responses.TryGetValue(method.Name, out object response))
                envelope.GetProperty("Response").SetValue(reply, response);
            object task = typeof(Task).GetMethod("FromResult").MakeGenericMethod(envelope).Invoke(null, new[] { reply });
            return new ReturnMessage(task, null, 0, call.LogicalCallContext, call);
        }
    }
}
