/*
 * Standalone request for staff for one position and section, keyed by NewEmployeesRequestCode. It
 * carries its own track, creator, department and HR approval values, the counts of required,
 * additional and replacement staff, and child collections of signatures and staff replacements.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewEmployeesRequest
    {
        public string PositionCode { get; set; }
        /// <summary>
        /// Both collections start empty, so children can be added without a null check.
        /// </summary>
        public WF_NewEmployeesRequest()
        {
            this.WF_NewEmployeesRequestSignature = new HashSet<WF_NewEmployeesRequestSignature>();
            this.WF_StaffReplacement = new HashSet<WF_StaffReplacement>();
        }

        /// <summary>
        /// DepartmentApprovalStatus and HRApprovalStatus are navigations to status rows, stored
        /// beside the raw DepartmentApproval (byte) and HRApproval (int) values.
        /// </summary>
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; }
        public byte MainType { get; set; }
        public int NewEmployeesRequestCode { get; set; }
        public virtual Position Positions { get; set; }
        public int TrackCode { get; set; }
        public virtual ICollection<WF_NewEmployeesRequestSignature> WF_NewEmployeesRequestSignature { get; set; }
        public Nullable<int> CancelRequestNumber { get; set; }
        public int CreatedBy { get; set; }
        public byte DepartmentApproval { get; set; }
        public virtual ICollection<WF_StaffReplacement> WF_StaffReplacement { get; set; }
        public bool Canceled { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<System.DateTime> RequestDate { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        /// <summary>
        /// AdditionalStaffCount, ReplacementCount and RequiredNumber are separate ints, so any
        /// relation between them has to be kept by the code that sets them.
        /// </summary>
        public int AdditionalStaffCount { get; set; }
        public int HRApproval { get; set; }
        public int ReplacementCount { get; set; }
        public int RequiredNumber { get; set; }
        public string SectionCode { get; set; }
        public virtual SecurityUser CreatorUser { get; set; }
    }
}
