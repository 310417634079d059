using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One loan of the employee with what is paid and what remains.
    /// </summary>
    public class EmployeeInstallmentModel
    {
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime? LoanDate { get; set; }
        public double? Amount { get; set; }
        public double? PaidAmount { get; set; }
        public double? RemainingAmount { get; set; }
        public int? InstallmentsCount { get; set; }
    }
}
