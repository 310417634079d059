/*
 * Holds one new hire request together with its approval state, organization codes, salary lines,
 * conditions, signatures, experiences and files. It implements IAuditModel from Models.Base.
 * Keeping, NewHireRequestCondition and SalaryDetails start as empty lists.
 * NewHireRequestSignatures, WF_EmployeesExperiences and WF_NewHireRequestFiles have no initializer
 * and stay null until assigned, so code that reads them must check for null.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewHireRequestModel : IAuditModel
    {
        public string Arabic_Name { get; set; }
        public int? CancelRequestNumber { get; set; }
        public bool CantEdit { get; set; }
        public bool Closed { get; set; }
        public string Comment { get; set; }
        public int ContractCode { get; set; }
        /// <summary>
        /// ContractDate always holds a value, while ContractEndDate may be null, so a contract can
        /// be stored with no end date.
        /// </summary>
        public DateTime ContractDate { get; set; }
        public DateTime? ContractEndDate { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// CreationDateHijri is text kept beside CreationDate, and nothing in this class keeps the
        /// two in step.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string DepartmentCode { get; set; }
        public string DivisionCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeImage { get; set; }
        public string FileName { get; set; }
        public int? ForeignerUserCode { get; set; }
        public byte GenderCode { get; set; }
        public int HRApproval { get; set; }
        public string HRApprovalName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public List<Models.Common.KeepingModel> Keeping { get; set; } = new List<Models.Common.KeepingModel>();
        public int? LocationCode { get; set; }
        public byte MainType { get; set; }
        public DateTime ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// NewHireRequestCode is nullable, while NewHireRequestSignatureCode is a plain int that
        /// reads 0 when unset.
        /// </summary>
        public int? NewHireRequestCode { get; set; }
        public List<NewHireRequestConditionModel> NewHireRequestCondition { get; set; } = new List<NewHireRequestConditionModel>();
        public int NewHireRequestSignatureCode { get; set; }
        public List<NewHireRequestSignatureModel> NewHireRequestSignatures { get; set; }
        /// <summary>
        /// Org4Code is a string and Org5Code an int, which matches the key types of Org4Model and
        /// Org5Model.
        /// </summary>
        public string Org4Code { get; set; }
        public int Org5Code { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
        public int? ProjectCode { get; set; }
        public List<Models.Common.SalaryDetailModel> SalaryDetails { get; set; } = new List<Models.Common.SalaryDetailModel>();
        public int SectionCode { get; set; }
        public byte SignatureApprove { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        public bool TrackCanceledExist { get; set; }
        public int TrackCode { get; set; }
        public string TrackName { get; set; }
        public string UserPendingName { get; set; }
        public List<Models.Common.EmployeesExperienceModel> WF_EmployeesExperiences { get; set; }
        public List<NewHireRequestFilesModel> WF_NewHireRequestFiles { get; set; }
    }
}
