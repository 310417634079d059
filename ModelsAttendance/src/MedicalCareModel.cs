using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One medical care record of the employee (a visit, a treatment, ...).
    /// </summary>
    public class MedicalCareModel
    {
        public int EmployeeCode { get; set; }
        public int? MedicalTypeCode { get; set; }
        public string MedicalTypeName { get; set; }
        public DateTime? MedicalDate { get; set; }
        public string Hospital { get; set; }
        public decimal? Amount { get; set; }
        public string Notes { get; set; }
    }
}
