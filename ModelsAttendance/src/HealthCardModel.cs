using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// The employee's health insurance card: company, class, number and validity.
    /// </summary>
    public class HealthCardModel
    {
        public int EmployeeCode { get; set; }
        public string CardNumber { get; set; }
        public string InsuranceCompany { get; set; }
        public string InsuranceClass { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? ExpireDate { get; set; }
    }
}
