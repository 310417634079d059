/*
 * A resignation request for one employee, with its reason, resignation and posting dates, and a
 * comment. It carries two track codes, TrackCode and DisclaimerTrackCode, each with its own
 * department approval field and status navigation, plus the HR approval. Signatures are held in
 * WF_ResignationRequestSignature.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ResignationRequest
    {
        public byte ResignationCode { get; set; }
        /// <summary>
        /// Starts the signature set empty, so a new request can collect signatures before it is
        /// saved.
        /// </summary>
        public WF_ResignationRequest()
        {
            this.WF_ResignationRequestSignature = new HashSet<WF_ResignationRequestSignature>();
        }

        public bool Closed { get; set; }
        public Nullable<System.DateTime> DisclaimerDate { get; set; }
        public virtual WF_RequestStatus DisclaimerDepartmentApprovalStatus { get; set; }
        public int DisclaimerTrackCode { get; set; }
        public virtual Employee Employees { get; set; }
        public byte MainType { get; set; }
        public int ResignationRequestCode { get; set; }
        public Nullable<int> CancelRequestNumber { get; set; }
        public string Comment { get; set; }
        public byte DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; }
        /// <summary>
        /// DisclaimerDepartmentApproval is a short while DepartmentApproval is a byte, so the two
        /// cannot share one typed helper without conversion.
        /// </summary>
        public short DisclaimerDepartmentApproval { get; set; }
        public int EmployeeCode { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; }
        public int TrackCode { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public Nullable<System.DateTime> ResignationDate { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public int HRApproval { get; set; }
        public Nullable<System.DateTime> PostingDate { get; set; }
        public virtual ResignationReasons ResignationReasons { get; set; }
        public virtual ICollection<WF_ResignationRequestSignature> WF_ResignationRequestSignature { get; set; }
    }
}
