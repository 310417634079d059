using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Personal
{
    /// <summary>
    /// A delegation (table Emp_Delegation): the employee away hands the signatures of the request
    /// types in Emp_DelegationDetail, for the sections in Emp_DelegationSection, to the delegator
    /// from FromDate to ToDate. IsAddRequest marks a delegation that waits for its delegation request.
    /// </summary>
    public class EmpDelegationModel : IAuditModel
    {
        public int? DelegationId { get; set; }
        public int? EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public int? DelegatorId { get; set; }
        public string DelegationName { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int RowStatusCode { get; set; }
        public bool IsAddRequest { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public List<EmpDelegationDetailModel> Emp_DelegationDetail { get; set; } = new List<EmpDelegationDetailModel>();
        public List<EmpDelegationSectionModel> Emp_DelegationSection { get; set; } = new List<EmpDelegationSectionModel>();
    }
}
