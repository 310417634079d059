using System.Globalization;
using System.Threading;
using System.Web;

namespace ERPWeb.App_Start
{
    /// <summary>
    /// Mono's System.Web keeps HttpContext.Current in the thread's call context, which the continuation of an
    /// awaited task does not get back (ASP.NET's own synchronization context brings it back on IIS). This one does
    /// that for the async actions: each continuation runs with the request's context as HttpContext.Current and the
    /// request's culture (kept by KeepCulture), whatever thread completed the awaited task. The execution context does
    /// not flow (Global.asax and here), so the continuation keeps what this sets.
    /// </summary>
    public class HttpContextSynchronizationContext : SynchronizationContext
    {
        /// <summary>An execution context taken while the flow is on (Application_Start), a copy of which each Send runs in.</summary>
        public static ExecutionContext Flowing;

        private readonly HttpContext _context;
        private CultureInfo _culture, _uiCulture;

        public HttpContextSynchronizationContext(HttpContext context)
        {
            _context = context;
        }

        /// <summary>Keeps the culture the request's code set on its thread for the request's continuations.</summary>
        public static void KeepCulture()
        {
            if (Current is HttpContextSynchronizationContext context)
            {
                context._culture = Thread.CurrentThread.CurrentCulture;
                context._uiCulture = Thread.CurrentThread.CurrentUICulture;
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // Post runs on the thread that completed the awaited task, whose culture is not the request's
            var culture = _culture ?? Thread.CurrentThread.CurrentCulture;
            var uiCulture = _uiCulture ?? Thread.CurrentThread.CurrentUICulture;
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
            // MVC ends an async action through Send, on the thread that completed its task: the view renders in the request's culture
            var culture = Thread.CurrentThread.CurrentCulture;
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            // That thread runs MVC's continuation task, and Mono runs every task started while the flow is suppressed in one
            // execution context, ExecutionContext.Default, that a task of another request may be running in at the same time:
            // what Send sets (HttpContext.Current, the culture, the flow) goes into a context of its own, a copy of Flowing.
            ExecutionContext.Run(Flowing.CreateCopy(), _ =>
            {
                var previous = Current;
                var previousContext = HttpContext.Current;
                var flow = ExecutionContext.IsFlowSuppressed() ? (AsyncFlowControl?)null : ExecutionContext.SuppressFlow();
                Thread.CurrentThread.CurrentCulture = _culture ?? culture;
                Thread.CurrentThread.CurrentUICulture = _uiCulture ?? uiCulture;
                SetSynchronizationContext(this);
                HttpContext.Current = _context;
                try
                {
                    d(state);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                    Thread.CurrentThread.CurrentUICulture = uiCulture;
                    HttpContext.Current = previousContext;
                    SetSynchronizationContext(previous);
                    flow?.Undo();
                }
            }, null);
        }

        public override SynchronizationContext CreateCopy() => new HttpContextSynchronizationContext(_context) { _culture = _culture, _uiCulture = _uiCulture };
    }
}
