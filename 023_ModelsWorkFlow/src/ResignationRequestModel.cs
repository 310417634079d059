using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ResignationRequestModel : IAuditModel
    {
        public bool AirTicketRequired { get; set; }
        public int DepartmentApproval { get; set; }
        public int EmployeeCode { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public int TrackCode { get; set; }
        public bool VisaRequired { get; set; }
        public byte MainType { get; set; }
        public int? ResignationRequestCode { get; set; }
        public int ResignationRequestSignatureCode { get; set; }
        public byte SignatureApprove { get; set; }
        public string Comment { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? ResignationDate { get; set; }
        public int? DisclaimerTrackCode { get; set; }
        public DateTime? PostingDate { get; set; }
        public string ResignationName { get; set; }
    }
}
