using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// One entry of the audit log as the monitoring screens list it; as a search, its user, menu
    /// and dates filter the entries (a null filter is not applied).
    /// </summary>
    public class AuditActionModel
    {
        public int? UserCode { get; set; }
        public int? MenuCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public AuditTypes AuditType { get; set; }
        public DateTime LogDate { get; set; }
        public string Remarks { get; set; }
        public string EntityName { get; set; }
        public string UserDescription { get; set; }
        public string MenuDescription { get; set; }
        public string IPAddress { get; set; }
        public string UserNameWin { get; set; }
    }
}
