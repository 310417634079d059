/*
 * Central request record that carries the shared header: type, track, dates, creator, modifier,
 * status, notes and file name. It holds a single reference to each request-type detail record,
 * such as maintenance, vehicles, bonuses or residence, so each of these is either one object or
 * null. It also holds child collections of conditions, files and signatures. A request can point
 * to another row of the same class through ParentRequest and ParentRequestNavigation. Dates are
 * kept both as DateTime values and as separate Hijri strings.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MasterRequests
    {
        /// <summary>
        /// ParentRequest is nullable, so a request need not have a parent.
        /// </summary>
        public Nullable<int> ParentRequest { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        /// <summary>
        /// The three child collections start empty, so conditions, files and signatures can be
        /// added to a new request straight away.
        /// </summary>
        public WF_MasterRequests()
        {
            this.WF_MasterRequestsCondition = new HashSet<WF_MasterRequestsCondition>();
            this.WF_MasterRequestsFiles = new HashSet<WF_MasterRequestsFiles>();
            this.WF_MasterRequestsSignature = new HashSet<WF_MasterRequestsSignature>();
        }

        public Nullable<bool> Canceled { get; set; }
        public Nullable<int> CancelRequestNumber { get; set; }
        /// <summary>
        /// DepartmentApproval and MainType are bytes, so their codes must fit in 0 to 255.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public virtual Employee Employee { get; set; }
        public int MasterRequestCode { get; set; }
        public Nullable<int> MasterRequestNo { get; set; }
        /// <summary>
        /// RequestDate is optional while CreationDate is required, and each has a Hijri text copy
        /// that has to be set on its own.
        /// </summary>
        public Nullable<System.DateTime> RequestDate { get; set; }
        public int RequestTypeCode { get; set; }
        public int TrackCode { get; set; }
        public virtual WF_GeneralsRequest WF_GeneralsRequest { get; set; }
        public virtual WF_HireCandidateRequest WF_HireCandidateRequest { get; set; }
        public virtual ICollection<WF_MasterRequestsCondition> WF_MasterRequestsCondition { get; set; }
        public virtual ICollection<WF_MasterRequestsFiles> WF_MasterRequestsFiles { get; set; }
        public virtual ICollection<WF_MasterRequestsSignature> WF_MasterRequestsSignature { get; set; }
        public virtual WF_NewJobRequest WF_NewJobRequest { get; set; }
        public virtual WF_ReimbursementRequest WF_ReimbursementRequest { get; set; }
        public virtual WF_RequestStatus WF_RequestStatus { get; set; }
        public virtual WF_StoreTransactionRequests WF_StoreTransactionRequests { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        /// <summary>
        /// CreatedBy and ModifiedBy are plain integer keys, while CreationSecurityUser and
        /// ModificationSecurityUser are separate navigation objects.
        /// </summary>
        public int CreatedBy { get; set; }
        public System.DateTime CreationDate { get; set; }
        public string FileName { get; set; }
        public byte MainType { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// EmployeeCode is nullable, so a request need not belong to an employee.
        /// </summary>
        public Nullable<int> EmployeeCode { get; set; }
        public virtual WF_MasterRequests ParentRequestNavigation { get; set; }
        public string CreationDateHijri { get; set; }
        public virtual SecurityUser CreationSecurityUser { get; set; }
        public string RequestDateHijri { get; set; }
        public virtual WF_FinancialPaymentRequest WF_FinancialPaymentRequest { get; set; }
        public virtual WF_MaintenancesRequest WF_MaintenancesRequest { get; set; }
        public virtual SecurityUser ModificationSecurityUser { get; set; }
        public virtual WF_BonusesRequest WF_BonusesRequest { get; set; }
        public virtual WF_FinancialPaymentHrRequest WF_FinancialPaymentHrRequest { get; set; }
        public virtual WF_MonthlyEffectsRequest WF_MonthlyEffectsRequest { get; set; }
        public virtual WF_ResidenceRequest WF_ResidenceRequest { get; set; }
        public virtual WF_VehiclesRequest WF_VehiclesRequest { get; set; }
    }
}
