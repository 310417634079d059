/*
 * Holds one penalty request with its employee, penalty code and date, discounts, track and
 * approval state, creator, HRApproval details, files and signatures. It implements IAuditModel.
 * RequestsFiles and PenaltyRequestSignatures have no initializer, so both stay null until
 * assigned.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PenaltyRequestModel : IAuditModel
    {
        /// <summary>
        /// DiscountByDay and DiscountByValue are nullable decimals. Their next-month counterparts
        /// are a decimal and an int, so DiscountByValueNextMonth can hold 150 but not 150.5.
        /// </summary>
        public decimal? DiscountByDay { get; set; }
        public decimal? DiscountByValue { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool TrackCanceledExist { get; set; }
        public int TrackCode { get; set; }
        public bool Closed { get; set; }
        /// <summary>
        /// DepartmentApproval is an int and HRApproval a byte, so HRApproval can hold only 0 to
        /// 255.
        /// </summary>
        public int DepartmentApproval { get; set; }
        public int EmployeeCode { get; set; }
        public byte MainType { get; set; }
        public int? PenaltyCode { get; set; }
        public DateTime PenaltyDate { get; set; }
        public string PenaltyName { get; set; }
        /// <summary>
        /// PenaltyRequestCode and PenaltyCode are nullable, while PenaltyRequestSignatureCode is a
        /// plain int that reads 0 when unset.
        /// </summary>
        public int? PenaltyRequestCode { get; set; }
        public int PenaltyRequestSignatureCode { get; set; }
        public int SignatureApprove { get; set; }
        public string DepartmentApprovalName { get; set; }
        public decimal DiscountByDayNextMonth { get; set; }
        public string EmployeeDepartment { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public bool MovePenaltyToNextMonth { get; set; }
        public string SignatureComment { get; set; }
        public bool TrackIsOrdered { get; set; }
        public string TrackName { get; set; }
        public DateTime CreationDate { get; set; }
        public string Comment { get; set; }
        public string PendingUserName { get; set; }
        public int CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public string CreatorName { get; set; }
        public int DiscountByValueNextMonth { get; set; }
        public string HRApprovalComment { get; set; }
        /// <summary>
        /// HRApprovalDate is nullable, and HRApprovalDateHijri is a separate string that nothing
        /// here keeps in step with it.
        /// </summary>
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalDateHijri { get; set; }
        public string HRApprovalUserName { get; set; }
        public string InvestigationRequired { get; set; }
        public string PenaltyDateHijri { get; set; }
        public int? PenaltyRepeat { get; set; }
        public List<RequestsFileModel> RequestsFiles { get; set; }
        public byte HRApproval { get; set; }
        public int? CancelRequestNumber { get; set; }
        public bool CantEdit { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public double AmountValue { get; set; }
        public string MessageCheckDiscount { get; set; }
        public List<PenaltyRequestSignatureModel> PenaltyRequestSignatures { get; set; }
    }
}
