namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CompensationRequestForADayOfRest
    {
        public long CompensationRequestForADayOfRestId { get; set; }
        public int DepartmentApproval { get; set; }
        public int FinalApproval { get; set; }
        public virtual Employee Employees { get; set; } //#guess?object
        public int? EmployeeCode { get; set; }
        public byte MainType { get; set; }
        public DateTime RecordAddDate { get; set; }
        public DateTime? RequestDate { get; set; }
        public string RequestReason { get; set; }
        public virtual WF_CompensationAllowanceTypes WF_CompensationAllowanceTypes { get; set; } //#guess?object
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public int AllowanceType { get; set; } //#lit
        public string Factor { get; set; } //#guess
        public int FactorTypeCode { get; set; } //#guess
    }
}
