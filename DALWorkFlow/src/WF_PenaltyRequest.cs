/*
 * Standalone penalty request against one employee, keyed by PenaltyRequestCode. It holds the
 * penalty date and code, discounts by days or by value for this month and the next, track and
 * approval values, HR approval details, and a signature collection.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PenaltyRequest
    {
        /// <summary>
        /// The signature set starts empty, so steps can be added right away.
        /// </summary>
        public WF_PenaltyRequest()
        {
            this.WF_PenaltyRequestSignature = new HashSet<WF_PenaltyRequestSignature>();
        }

        public Nullable<int> CancelRequestNumber { get; set; }
        public Nullable<bool> Closed { get; set; }
        /// <summary>
        /// DepartmentApproval is an int and HRApproval a byte, the reverse of WF_NewHireRequest.
        /// </summary>
        public int DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; }
        public int EmployeeCode { get; set; }
        public virtual Employee Employees { get; set; }
        public byte HRApproval { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; }
        public byte MainType { get; set; }
        public virtual PenaltiesList PenaltiesList { get; set; }
        public System.DateTime PenaltyDate { get; set; }
        public int PenaltyRequestCode { get; set; }
        public int TrackCode { get; set; }
        public virtual ICollection<WF_PenaltyRequestSignature> WF_PenaltyRequestSignature { get; set; }
        /// <summary>
        /// DiscountByDay and DiscountByValue are nullable decimals, while DiscountByDayNextMonth is
        /// a required decimal and DiscountByValueNextMonth a required int, so the next-month values
        /// default to 0 when unset.
        /// </summary>
        public Nullable<decimal> DiscountByDay { get; set; }
        public decimal DiscountByDayNextMonth { get; set; }
        public Nullable<decimal> DiscountByValue { get; set; }
        public bool MovePenaltyToNextMonth { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<int> PenaltyCode { get; set; }
        public string Comment { get; set; }
        public int CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public int DiscountByValueNextMonth { get; set; }
        public string HRApprovalComment { get; set; }
        public Nullable<System.DateTime> HRApprovalDate { get; set; }
        public string HRApprovalDateHijri { get; set; }
        /// <summary>
        /// InvestigationRequired is a string, not a bool.
        /// </summary>
        public string InvestigationRequired { get; set; }
        public string PenaltyDateHijri { get; set; }
        public Nullable<int> PenaltyRepeat { get; set; }
        public virtual SecurityUser CreatorUser { get; set; }
        public virtual SecurityUser HRApprovalUser { get; set; }
    }
}
