using System;
using Models.Base;

namespace BLL.Logging
{
    /// <summary>
    /// One stored row of the audit log (table AuditingData of the branch's log database): the
    /// entry as AuditDataModel gives it, with its id, the module of its screen, and the record
    /// before and after the change as JSON.
    /// </summary>
    public class LogInfo
    {
        public Guid AuditDataId { get; set; }
        public AuditTypes AuditType { get; set; }
        public string Remarks { get; set; }
        public string RemarksAr { get; set; }
        public string EntityName { get; set; }
        public string OldEntity { get; set; }
        public string NewEntity { get; set; }
        public DateTime LogDate { get; set; }
        public int UserCode { get; set; }
        public int MenuCode { get; set; }
        public int ModuleCode { get; set; }
        public string UserDescription { get; set; }
        public string UserDescriptionAr { get; set; }
        public string MenuDescription { get; set; }
        public string MenuDescriptionAr { get; set; }
        public string IPAddress { get; set; }
        public string UserNameWin { get; set; }
    }
}
