/*
 * One signer's step on a vacation request, joined to WF_VacationRequest by VacationRequestId and
 * carrying its own long id.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_VacationRequestSignature
    {
        public int Approved { get; set; }
        public int StepNumber { get; set; }
        public int UserId { get; set; }
        public long VacationRequestId { get; set; }
        public long VacationRequestSignatureId { get; set; }
        public virtual WF_VacationRequest WF_VacationRequest { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public virtual WF_RequestStatus WF_RequestStatus { get; set; }
        public System.DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int OldUserCode { get; set; }
        public Nullable<System.DateTime> SignatureDate { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int Turn { get; set; }
        /// <summary>
        /// AddTrackDisclaimer appears on none of the permission, promotion or resignation signature
        /// rows. Turn is a plain int here, so it always holds a value.
        /// </summary>
        public bool AddTrackDisclaimer { get; set; }
    }
}
