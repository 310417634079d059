using System;
using System.Web.Mvc;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// Marks a controller action whose changes are written to the audit log. The action itself
    /// records what changed (LoggingModel through the controller's LogAsync); this attribute only
    /// names the actions that do so.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class Audit : ActionFilterAttribute
    {
        public const AuditTypes Add = AuditTypes.Insert;
        public const AuditTypes Modify = AuditTypes.Update;
        public const AuditTypes Delete = AuditTypes.Delete;
    }
}
