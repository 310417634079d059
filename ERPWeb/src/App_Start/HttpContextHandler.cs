using System;
using System.Web;
using System.Web.SessionState;

namespace ERPWeb.App_Start
{
    /// <summary>
    /// The request's own handler (MVC's, Web API's), whose end Mono calls on the thread that completed it: for an async
    /// action that is where MVC runs its result filters and renders its view. As ASP.NET does on IIS, the end runs within
    /// the request's synchronization context, with the request's HttpContext.Current and culture. It takes the place of
    /// a handler of the session (Mono's session module saves the session of a handler that requires it).
    /// </summary>
    public class HttpContextHandler : IHttpAsyncHandler, IRequiresSessionState
    {
        private readonly IHttpAsyncHandler _handler;
        private readonly HttpContextSynchronizationContext _context;

        public HttpContextHandler(IHttpAsyncHandler handler, HttpContextSynchronizationContext context)
        {
            _handler = handler;
            _context = context;
        }

        public bool IsReusable => false;

        public void ProcessRequest(HttpContext context) => _handler.ProcessRequest(context);

        public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData) =>
            _handler.BeginProcessRequest(context, result => _context.Send(_ => cb(result), null), extraData);

        public void EndProcessRequest(IAsyncResult result) => _handler.EndProcessRequest(result);
    }
}
