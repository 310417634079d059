/*
 * Matches LoanRequestSignatureApiModel property for property, but every value type is nullable, so
 * a grid row may leave any of them empty.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanRequestSignatureGridModel
    {
        public int? Approved { get; set; }
        public long? LoanRequestSignatureId { get; set; }
        public long? LoanRequestId { get; set; }
        public int? StepNumber { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public string RequestDateHijri { get; set; }
        public string RequestSignaturesFiles { get; set; }
        public string EmployeeInstallmentHistory { get; set; }
    }
}
