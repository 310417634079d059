/*
 * Gathers what a loan request report shows: logo and state images as byte arrays, the request's
 * values, company details, and one signature's user, date, comment and status.
 */
using System;

namespace Models.WorkFlow
{
    public class LoanRequestReportModel
    {
        public byte[] ImageLogo { get; set; }
        public byte[] ImageState { get; set; }
        public bool Closed { get; set; }
        public int LocationCode { get; set; }
        public long LoanRequestId { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string Department { get; set; }
        public string LoanType { get; set; }
        /// <summary>
        /// LoanAmount is a decimal here, unlike the double used by the loan request models.
        /// </summary>
        public decimal LoanAmount { get; set; }
        public int? NumberOfInstallments { get; set; }
        public DateTime? RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public string RequestReason { get; set; }
        public string CompanyName { get; set; }
        public string CompanyPhoto { get; set; }
        public string SignatureUserName { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureStatus { get; set; }
    }
}
