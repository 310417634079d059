/*
 * Holds a letter type's nullable code, two names, report name and IsShowAccordingFinancial flag,
 * with a nullable creator, creation date, modifier and modification date for auditing.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class letterTypeModel
    {
        public int? letterTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public bool IsShowAccordingFinancial { get; set; }
        public string ReportName { get; set; }
        public int? Audit_CreatedBy { get; set; }
        public DateTime? Audit_CreationDate { get; set; }
        public int? Audit_ModifiedBy { get; set; }
        public DateTime? Audit_ModificationDate { get; set; }
    }
}
