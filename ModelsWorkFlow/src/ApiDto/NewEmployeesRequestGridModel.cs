/*
 * Holds a grid row of a new employees request: its code, track and main type, and the department
 * and HR approvals with their names. It also gives the current signature, the counts of staff
 * asked for, the creator, the dates with Hijri text, the branch and the budget salary. Every
 * value-type field is nullable, so a row can leave any of them out.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class NewEmployeesRequestGridModel
    {
        public bool? HaveAnyApproval { get; set; }
        public bool? TrackCanceledExist { get; set; }
        public int? TrackCode { get; set; }
        /// <summary>
        /// MainType is a byte? here, while MasterRequestGridModel uses an int? for MainType.
        /// </summary>
        public byte? MainType { get; set; }
        public int? NewEmployeesRequestCode { get; set; }
        public int? NewEmployeesRequestSignatureCode { get; set; }
        public int? SignatureApprove { get; set; }
        public int? CreatedBy { get; set; }
        public byte? DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string HRApprovalName { get; set; }
        public string PositionName { get; set; }
        public string SignatureComment { get; set; }
        public bool? Canceled { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? RequestDate { get; set; }
        public string PendingUserName { get; set; }
        public int? AdditionalStaffCount { get; set; }
        public string CreatorName { get; set; }
        public int? ReplacementCount { get; set; }
        public int? RequiredNumber { get; set; }
        public string TrackName { get; set; }
        public int? HRApproval { get; set; }
        public bool? CantEdit { get; set; }
        public string RequestDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? BranchId { get; set; }
        /// <summary>
        /// BudgetSalary is a decimal?, so the amount keeps exact decimal digits, unlike the int
        /// fields.
        /// </summary>
        public decimal? BudgetSalary { get; set; }
    }
}
