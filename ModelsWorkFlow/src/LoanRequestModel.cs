/*
 * Carries a full loan request and implements IAuditModel. It holds the request's approval state,
 * display names, amount, period and status, together with its split details, attached files and
 * signature rows.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanRequestModel : IAuditModel
    {
        public bool HaveAnyApproval { get; set; }
        public int TrackCode { get; set; }
        public long? LoanRequestId { get; set; }
        public long LoanRequestSignatureId { get; set; }
        /// <summary>
        /// MainType is an int here but a byte in LoanRequestApiModel and a byte? in
        /// LoanRequestGridModel, so copying between them needs a cast.
        /// </summary>
        public int MainType { get; set; }
        public byte SignatureApprove { get; set; }
        /// <summary>
        /// DepartmentApproval is a byte while HRApproval below is an int, although both are ints in
        /// LoanRequestApiModel.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public int? LoanTypeCode { get; set; }
        public int EmployeeId { get; set; }
        public string LoanType { get; set; }
        public DateTime RecordAddDate { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public string RequestReason { get; set; }
        public double? LoanAmount { get; set; }
        public int? NumberOfInstallments { get; set; }
        public int HRApproval { get; set; }
        public bool CantEdit { get; set; }
        public bool DisplayFromSig { get; set; }
        public string AddDateHijri { get; set; }
        public string TrackName { get; set; }
        public int? PYear { get; set; }
        public byte? Period { get; set; }
        public int? GuarantorCode { get; set; }
        public int LoanBandCode { get; set; }
        /// <summary>
        /// RequesStatus is a byte and keeps this spelling, so any mapping by property name must use
        /// it as written.
        /// </summary>
        public byte RequesStatus { get; set; }
        /// <summary>
        /// LoanArabicAmount and LoanEnglishAmount are strings kept next to the numeric LoanAmount,
        /// and nothing here keeps them in agreement.
        /// </summary>
        public string LoanArabicAmount { get; set; }
        public string LoanEnglishAmount { get; set; }
        public long? CancelRequestNumber { get; set; }
        public bool Closed { get; set; }
        public List<RequestsFileModel> RequestsFiles { get; set; }
        public List<LoanRequestSplitDetailModel> LoanRequestSplitDetail { get; set; }
        public List<LoanRequestSignatureModel> LoanRequestSignatures { get; set; }
    }
}
