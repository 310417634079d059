/*
 * Holds a disclaimer request row with its signature: request code and type, main type as a byte,
 * the employee, approval names as text, and the signature's code, approval value and comment.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class DisclaimerRequestModel
    {
        public DateTime? CreationDate { get; set; }
        public string DepartmentApprovalName { get; set; }
        public long DisclaimerRequestSignatureCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public byte MainType { get; set; }
        public int RequestCode { get; set; }
        public int RequestTypeId { get; set; }
        public int SignatureApprove { get; set; }
        public string SignatureComment { get; set; }
        public string RequestTypeName { get; set; }
    }
}
