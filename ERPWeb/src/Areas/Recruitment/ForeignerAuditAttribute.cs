using System;
using System.Web.Mvc;

namespace ERPWeb
{
    /// <summary>
    /// Marks an applicant-portal action whose visits belong to the applicants' audit trail
    /// (ForeignerAuditAction in the log database), as Models.Common.Audit marks the staff actions.
    /// The action records what changed itself (LoggingModel through the controller's LogAsync);
    /// this attribute only names the actions that do so.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ForeignerAuditAttribute : ActionFilterAttribute
    {
    }
}
