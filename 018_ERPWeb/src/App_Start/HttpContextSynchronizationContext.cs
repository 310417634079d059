using System.Threading;
using System.Web;

namespace ERPWeb.App_Start
{
    /// <summary>
    /// Mono's System.Web keeps HttpContext.Current in the thread's call context, which the continuation of an
    /// awaited task does not get back (ASP.NET's own synchronization context brings it back on IIS). This one does
    /// that for the async actions: each continuation runs with the request's context as HttpContext.Current and the
    /// culture of the code that awaited. The execution context does not flow (Global.asax and here), so the
    /// continuation keeps what this sets.
    /// </summary>
    public class HttpContextSynchronizationContext : SynchronizationContext
    {
        private readonly HttpContext _context;

        public HttpContextSynchronizationContext(HttpContext context)
        {
            _context = context;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                ClearStaleAbort();
                Send(d, state);
            });
        }

        /// <summary>
        /// Response.Redirect ends a request by aborting its thread. Mono then clears the pool thread's abort state but
        /// keeps the abort's exception, which it raises again at the end of a catch block in whatever that thread runs
        /// next (another user's request answering 500). A fresh abort, reset at once, clears it.
        /// </summary>
        public static void ClearStaleAbort()
        {
            try
            {
                Thread.CurrentThread.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            var previous = Current;
            var previousContext = HttpContext.Current;
            var flow = ExecutionContext.IsFlowSuppressed() ? (AsyncFlowControl?)null : ExecutionContext.SuppressFlow();
            SetSynchronizationContext(this);
            HttpContext.Current = _context;
            try
            {
                d(state);
            }
            finally
            {
                HttpContext.Current = previousContext;
                SetSynchronizationContext(previous);
                flow?.Undo();
            }
        }

        public override SynchronizationContext CreateCopy() => new HttpContextSynchronizationContext(_context);
    }
}
