using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// The employee's comprehensive health insurance: policy, class, its cover and the
    /// relatives it covers.
    /// </summary>
    public class ComprehensiveHealthInsuranceModel
    {
        public int EmployeeCode { get; set; }
        public string PolicyNumber { get; set; }
        public string InsuranceCompany { get; set; }
        public string InsuranceClass { get; set; }
        public decimal? MaximumCover { get; set; }
        public int? CoveredRelativesCount { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
