namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewHireRequest
    {
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; } //#guess?object
        public int EmployeeCode { get; set; }
        public int? ForeignerUserCode { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; } //#guess?object
        public byte MainType { get; set; }
        public string Name { get; set; }
        public int NewHireRequestCode { get; set; }
        public int TrackCode { get; set; }
        public virtual ICollection<WF_NewHireRequestSignature> WF_NewHireRequestSignature { get; set; } //#guess?collection
        public int? CancelRequestNumber { get; set; }
        public string Comment { get; set; }
        public string DepartmentCode { get; set; }
        public virtual ICollection<WF_EmployeesExperiences> WF_EmployeesExperiences { get; set; }
        public virtual ICollection<WF_Keeping> WF_Keeping { get; set; }
        public virtual ICollection<WF_NewHireRequestCondition> WF_NewHireRequestCondition { get; set; }
        public virtual ICollection<WF_NewHireRequestFiles> WF_NewHireRequestFiles { get; set; }
        public virtual ICollection<WF_SalaryDetail> WF_SalaryDetail { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public string DivisionCode { get; set; }
        public DateTime? ContractDate { get; set; } //#guess
        public string EmployeeImage { get; set; } //#guess
        public string FileName { get; set; } //#guess
        public int HRApproval { get; set; } //#lit
        public int LocationCode { get; set; } //#guess
        public string PositionCode { get; set; }
        public decimal TotalSalary { get; set; } //#guess
        public int? GeneralTypeCode { get; set; }
    }
}
