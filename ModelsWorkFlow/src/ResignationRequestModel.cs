/*
 * Holds one resignation request with its audit fields (IAuditModel) and its signing steps as
 * ResignationRequestSignatureModel rows. Alongside the employee, reason, dates and comment, it
 * keeps approval codes for the department, HR and disclaimer steps and the names shown for them.
 * It also records the signature track, whether that track is ordered, and flags such as Closed and
 * CantEdit.
 */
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
        /// <summary>
        /// MainType is the byte code that RequestRelationType and RequestCategory describe, where
        /// Cancelling is 1.
        /// </summary>
        public byte MainType { get; set; }
        public int? ResignationRequestCode { get; set; }
        public int ResignationRequestSignatureCode { get; set; }
        public byte SignatureApprove { get; set; }
        public string Comment { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// CreationDate and ResignationDate are not nullable, unlike PostingDate and
        /// ModificationDate; each of the four has a matching Hijri string.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public DateTime ResignationDate { get; set; }
        public int? DisclaimerTrackCode { get; set; }
        public DateTime? PostingDate { get; set; }
        public string ResignationName { get; set; }
        public int CreatedBy { get; set; }
        public bool HaveAnyApproval { get; set; }
        public string TrackName { get; set; }
        public bool TrackIsOrdered { get; set; }
        public string AttachementFilePath { get; set; }
        public List<ResignationRequestSignatureModel> ResignationRequestSignatures { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public bool CantEdit { get; set; }
        public byte DisclaimerDepartmentApproval { get; set; }
        public int HRApproval { get; set; }
        public string CreationDateHijri { get; set; }
        public string ResignationDateHijri { get; set; }
        public string PostingDateHijri { get; set; }
        public DateTime? DisclaimerDate { get; set; }
        public int? CancelRequestNumber { get; set; }
        public bool Closed { get; set; }
    }
}
