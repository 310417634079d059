namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MasterRequests
    {
        public bool? Canceled { get; set; }
        public int? CancelRequestNumber { get; set; }
        public byte DepartmentApproval { get; set; }
        public virtual Employee Employee { get; set; } //#guess?object
        public int MasterRequestCode { get; set; }
        public int? MasterRequestNo { get; set; }
        public DateTime? RequestDate { get; set; }
        public int RequestTypeCode { get; set; }
        public int TrackCode { get; set; }
        public virtual WF_GeneralsRequest WF_GeneralsRequest { get; set; }
        public virtual WF_HireCandidateRequest WF_HireCandidateRequest { get; set; }
        public virtual ICollection<WF_MasterRequestsCondition> WF_MasterRequestsCondition { get; set; }
        public virtual ICollection<WF_MasterRequestsFiles> WF_MasterRequestsFiles { get; set; }
        public virtual ICollection<WF_MasterRequestsSignature> WF_MasterRequestsSignature { get; set; } //#guess?collection
        public virtual WF_NewJobRequest WF_NewJobRequest { get; set; }
        public virtual WF_ReimbursementRequest WF_ReimbursementRequest { get; set; }
        public virtual WF_RequestStatus WF_RequestStatus { get; set; } //#guess?object
        public virtual WF_StoreTransactionRequests WF_StoreTransactionRequests { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string FileName { get; set; }
        public byte MainType { get; set; }
        public string Notes { get; set; }
        public int? EmployeeCode { get; set; }
        public virtual WF_MasterRequests ParentRequestNavigation { get; set; } //#guess?object
        public string CreationDateHijri { get; set; }
        public virtual SecurityUser CreationSecurityUser { get; set; } //#guess?object
        public string RequestDateHijri { get; set; } //#guess
        public virtual WF_FinancialPaymentRequest WF_FinancialPaymentRequest { get; set; } //#guess?object
        public virtual WF_MaintenancesRequest WF_MaintenancesRequest { get; set; } //#guess?object
        public virtual SecurityUser ModificationSecurityUser { get; set; } //#guess?nav
        public virtual WF_BonusesRequest WF_BonusesRequest { get; set; } //#guess?nav
        public virtual WF_FinancialPaymentHrRequest WF_FinancialPaymentHrRequest { get; set; } //#guess?nav
        public virtual WF_MonthlyEffectsRequest WF_MonthlyEffectsRequest { get; set; } //#guess?nav
        public virtual WF_ResidenceRequest WF_ResidenceRequest { get; set; } //#guess?nav
        public virtual WF_VehiclesRequest WF_VehiclesRequest { get; set; } //#guess?nav
    }
}
