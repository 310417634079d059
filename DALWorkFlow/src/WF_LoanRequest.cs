/*
 * Holds an employee's loan request. It stores the loan type and band, the amount as a decimal and
 * again as Arabic and English text, an optional number of installments, an optional guarantor, the
 * reason, and the period and year. Department and HR approvals are stored as codes with status
 * navigations. The request follows a track whose signature rows record each approval step.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanRequest
    {
        public WF_LoanRequest()
        {
            // Signatures start empty, so steps can be added to a new request without a null check.
            this.WF_LoanRequestSignature = new HashSet<WF_LoanRequestSignature>();
        }

        public long LoanRequestId { get; set; }
        public byte MainType { get; set; }
        public Nullable<long> CancelRequestNumber { get; set; }
        /// <summary>
        /// Department approval is a byte here, while HRApproval below is an int.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; }
        public virtual Employee Employee { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; }
        public int TrackCode { get; set; }
        public virtual WF_LoanType WF_LoanType { get; set; }
        public bool Closed { get; set; }
        public Nullable<int> EmployeeId { get; set; }
        public System.DateTime RecordAddDate { get; set; }
        public Nullable<System.DateTime> RequestDate { get; set; }
        public int LoanTypeCode { get; set; }
        public string RequestReason { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public int HRApproval { get; set; }
        public decimal LoanAmount { get; set; }
        /// <summary>
        /// Nullable, so a request can leave the installment count unset.
        /// </summary>
        public Nullable<int> NumberOfInstallments { get; set; }
        public int RecordAddBy { get; set; }
        public string RequestDateHijri { get; set; }
        public virtual ICollection<WF_LoanRequestSignature> WF_LoanRequestSignature { get; set; }
        public Nullable<int> GuarantorCode { get; set; }
        public Nullable<int> PYear { get; set; }
        public Nullable<byte> Period { get; set; }
        public int LoanBandCode { get; set; }
        public byte RequesStatus { get; set; }
        public string LoanArabicAmount { get; set; }
        public string LoanEnglishAmount { get; set; }
        public string AddDateHijri { get; set; }
    }
}
