// Plain stand-in for Microsoft.Owin.Host.SystemWeb (not served): the module that puts the SignalR endpoint
// (/signalr, as MapSignalR maps it) in front of the site's routes, and the handler that serves it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Routing;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR.Infrastructure;
using Microsoft.Owin.Security.DataProtection;

namespace Microsoft.Owin.Host.SystemWeb
{
    /// <summary>
    /// Registered in Web.config: on the first application instance it adds the route "signalr/{*operation}" first in
    /// the route table, so that SignalR's requests reach <see cref="OwinHttpHandler"/> instead of MVC.
    /// </summary>
    public class OwinHttpModule : IHttpModule
    {
        private static int _mapped;

        public void Init(HttpApplication context)
        {
            if (Interlocked.Exchange(ref _mapped, 1) == 0)
                RouteTable.Routes.Insert(0, new IncomingOnlyRoute(OwinHttpHandler.Path + "/{*operation}", new HandlerRouteHandler()));
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Matches requests only: the site's links are never made from it.
        /// </summary>
        private class IncomingOnlyRoute : Route
        {
            public IncomingOnlyRoute(string url, IRouteHandler routeHandler) : base(url, routeHandler)
            {
            }

            public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values) => null;
        }

        private class HandlerRouteHandler : IRouteHandler
        {
            public IHttpHandler GetHttpHandler(RequestContext requestContext) => new OwinHttpHandler();
        }
    }

    /// <summary>
    /// Serves SignalR's hubs (negotiate, connect, send, poll, ...; long polling and server-sent events) with the
    /// hub dispatcher over the application's dependency resolver, connection tokens protected by DPAPI.
    /// </summary>
    public class OwinHttpHandler : HttpTaskAsyncHandler
    {
        public const string Path = "signalr";
        private static readonly Lazy<HubConfiguration> Configuration = new Lazy<HubConfiguration>(() =>
        {
            var resolver = GlobalHost.DependencyResolver;
            var provider = new DpapiDataProtectionProvider("ERPWeb");
            resolver.Register(typeof(IProtectedData), () => new ProtectedDataOverProvider(provider));
            return new HubConfiguration { Resolver = resolver };
        });

        public override async Task ProcessRequestAsync(HttpContext context)
        {
            var request = context.Request;
            var response = context.Response;
            response.BufferOutput = false;
            var pathBase = request.ApplicationPath.TrimEnd('/') + "/" + Path;
            var responseHeaders = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            var env = new Dictionary<string, object>(StringComparer.Ordinal)
            {
                ["owin.Version"] = "1.0",
                ["owin.RequestMethod"] = request.HttpMethod,
                ["owin.RequestScheme"] = request.Url.Scheme,
                ["owin.RequestProtocol"] = request.ServerVariables["SERVER_PROTOCOL"] ?? "HTTP/1.1",
                ["owin.RequestPathBase"] = pathBase,
                ["owin.RequestPath"] = request.Path.Substring(Math.Min(pathBase.Length, request.Path.Length)),
                ["owin.RequestQueryString"] = request.Url.Query.TrimStart('?'),
                ["owin.RequestHeaders"] = request.Headers.AllKeys.ToDictionary(k => k, k => request.Headers.GetValues(k), StringComparer.OrdinalIgnoreCase),
                ["owin.RequestBody"] = request.InputStream,
                ["owin.ResponseHeaders"] = responseHeaders,
                ["owin.CallCancelled"] = CancellationToken.None,
                ["server.User"] = context.User,
                ["server.RemoteIpAddress"] = request.UserHostAddress,
                ["host.AppName"] = "ERPWeb",
            };
            var sendingHeaders = new List<Tuple<Action<object>, object>>();
            env["server.OnSendingHeaders"] = new Action<Action<object>, object>((callback, state) => sendingHeaders.Add(Tuple.Create(callback, state)));
            var body = new ResponseStream(response, () =>
            {
                foreach (var callback in sendingHeaders)
                    callback.Item1(callback.Item2);
                response.StatusCode = env.TryGetValue("owin.ResponseStatusCode", out var status) ? Convert.ToInt32(status) : 200;
                foreach (var header in responseHeaders)
                {
                    if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                        response.ContentType = header.Value.FirstOrDefault();
                    else
                        foreach (var value in header.Value)
                            response.AppendHeader(header.Key, value);
                }
            });
            env["owin.ResponseBody"] = body;
            // A dispatcher a request, as MapSignalR's middleware makes them: a dispatcher keeps the hubs its request
            // names, so a shared one would subscribe a connection twice to each hub of the requests before.
            var dispatcher = new HubDispatcher(Configuration.Value);
            dispatcher.Initialize(Configuration.Value.Resolver);
            await dispatcher.ProcessRequest(env);
            body.Flush();
        }

        /// <summary>
        /// The response body: the status and headers that SignalR set go out before its first byte.
        /// </summary>
        private class ResponseStream : Stream
        {
            private readonly HttpResponse _response;
            private Action _sendHeaders;

            public ResponseStream(HttpResponse response, Action sendHeaders)
            {
                _response = response;
                _sendHeaders = sendHeaders;
            }

            private void SendHeaders()
            {
                var send = Interlocked.Exchange(ref _sendHeaders, null);
                send?.Invoke();
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                SendHeaders();
                _response.OutputStream.Write(buffer, offset, count);
            }

            public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                Write(buffer, offset, count);
                return Task.CompletedTask;
            }

            public override void Flush()
            {
                SendHeaders();
                _response.Flush();
            }

            public override Task FlushAsync(CancellationToken cancellationToken)
            {
                Flush();
                return Task.CompletedTask;
            }

            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }

        /// <summary>
        /// SignalR's protection of connection and groups tokens over a data-protection provider.
        /// </summary>
        private class ProtectedDataOverProvider : IProtectedData
        {
            private readonly IDataProtectionProvider _provider;

            public ProtectedDataOverProvider(IDataProtectionProvider provider)
            {
                _provider = provider;
            }

            public string Protect(string data, string purpose)
                => Convert.ToBase64String(_provider.Create(purpose).Protect(System.Text.Encoding.UTF8.GetBytes(data)));

            public string Unprotect(string protectedValue, string purpose)
                => System.Text.Encoding.UTF8.GetString(_provider.Create(purpose).Unprotect(Convert.FromBase64String(protectedValue)));
        }
    }
}
