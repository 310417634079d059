/*
 * Mirrors the scalar values of LoanRequestApiModel for grid rows. Every value type here is
 * nullable, and the file, signature and track members are left out.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanRequestGridModel
    {
        public long? LoanRequestId { get; set; }
        public int? PYear { get; set; }
        public string TrackName { get; set; }
        public bool? CantEdit { get; set; }
        public int? TrackCode { get; set; }
        public bool? DisplayFromSig { get; set; }
        /// <summary>
        /// Because every value can be null, readers must handle the unset case before arithmetic;
        /// for example, use LoanAmount ?? 0 before summing a column.
        /// </summary>
        public double? LoanAmount { get; set; }
        public int? NumberOfInstallments { get; set; }
        public int? EmployeeId { get; set; }
        public int? LoanTypeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public byte? MainType { get; set; }
        public string RequestDateHijri { get; set; }
        public int? DepartmentApproval { get; set; }
        public int? HRApproval { get; set; }
        public int? RecordAddBy { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public string AddDateHijri { get; set; }
        public bool? HaveAnyApproval { get; set; }
        public bool? TrackIsOrdered { get; set; }
        public double? TotalSalary { get; set; }
    }
}
