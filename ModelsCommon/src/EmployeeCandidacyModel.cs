using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// An employee nominated for a section in a candidacy round (EmployeeCandidacy).
    /// </summary>
    public class EmployeeCandidacyModel : IAuditModel
    {
        public int? EmployeeCandidacyID { get; set; }
        public int CandidacySetupCode { get; set; }
        public int CandidacyTypeCode { get; set; }
        public bool CandidacySetupExpired { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
    }
}
