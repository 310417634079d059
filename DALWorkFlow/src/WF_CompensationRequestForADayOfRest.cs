namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CompensationRequestForADayOfRest
    {
        public long CompensationRequestForADayOfRestId { get; set; }
        public int DepartmentApproval { get; set; }
        public int FinalApproval { get; set; }
        public virtual Employee Employees { get; set; }
        public Nullable<int> EmployeeCode { get; set; }
        public byte MainType { get; set; }
        public System.DateTime RecordAddDate { get; set; }
        public Nullable<System.DateTime> RequestDate { get; set; }
        public string RequestReason { get; set; }
        public virtual WF_CompensationAllowanceTypes WF_CompensationAllowanceTypes { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public int AllowanceType { get; set; }
        public string Factor { get; set; }
        public int FactorTypeCode { get; set; }
        public int FinalApprovalTrackCode { get; set; }
        public int TrackCode { get; set; }
    }
}
