/*
 * Standalone hiring request for one candidate, holding names, position, department, division,
 * location, total salary and contract date, with track and approval values. It owns six child
 * collections: signatures, experiences, keeping entries, conditions, files and salary detail.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewHireRequest
    {
        /// <summary>
        /// All six collections start empty, so children can be added right after construction.
        /// </summary>
        public WF_NewHireRequest()
        {
            this.WF_NewHireRequestSignature = new HashSet<WF_NewHireRequestSignature>();
            this.WF_EmployeesExperiences = new HashSet<WF_EmployeesExperiences>();
            this.WF_Keeping = new HashSet<WF_Keeping>();
            this.WF_NewHireRequestCondition = new HashSet<WF_NewHireRequestCondition>();
            this.WF_NewHireRequestFiles = new HashSet<WF_NewHireRequestFiles>();
            this.WF_SalaryDetail = new HashSet<WF_SalaryDetail>();
        }

        public string Arabic_Name { get; set; }
        /// <summary>
        /// Closed is nullable, so readers must treat null as distinct from true and false.
        /// </summary>
        public Nullable<bool> Closed { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTime CreationDate { get; set; }
        /// <summary>
        /// DepartmentApproval is a byte and HRApproval an int, and the matching status navigations
        /// are separate objects.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// ForeignerUserCode is optional, while EmployeeCode is a required int that defaults to 0
        /// when unset.
        /// </summary>
        public Nullable<int> ForeignerUserCode { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; }
        public byte MainType { get; set; }
        public string Name { get; set; }
        public int NewHireRequestCode { get; set; }
        public int TrackCode { get; set; }
        public virtual ICollection<WF_NewHireRequestSignature> WF_NewHireRequestSignature { get; set; }
        public Nullable<int> CancelRequestNumber { get; set; }
        public string Comment { get; set; }
        public string DepartmentCode { get; set; }
        public virtual ICollection<WF_EmployeesExperiences> WF_EmployeesExperiences { get; set; }
        public virtual ICollection<WF_Keeping> WF_Keeping { get; set; }
        public virtual ICollection<WF_NewHireRequestCondition> WF_NewHireRequestCondition { get; set; }
        public virtual ICollection<WF_NewHireRequestFiles> WF_NewHireRequestFiles { get; set; }
        public virtual ICollection<WF_SalaryDetail> WF_SalaryDetail { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public string DivisionCode { get; set; }
        public Nullable<System.DateTime> ContractDate { get; set; }
        public string EmployeeImage { get; set; }
        public string FileName { get; set; }
        public int HRApproval { get; set; }
        public int LocationCode { get; set; }
        public string PositionCode { get; set; }
        /// <summary>
        /// TotalSalary is a decimal, which keeps exact base-ten arithmetic.
        /// </summary>
        public decimal TotalSalary { get; set; }
        public Nullable<int> GeneralTypeCode { get; set; }
    }
}
