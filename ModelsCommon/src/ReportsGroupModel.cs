using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// A group the reports are listed under (ReportsGroup).
    /// </summary>
    public class ReportsGroupModel : IAuditModel
    {
        public int? ReportGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
