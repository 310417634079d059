/*
 * Records one approval step on an overtime request, linked by the long OverTimeRequestId. It holds
 * the signer, step, approval value, comments, signing date and time, and the change audit fields.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeRequestSignature
    {
        public int Approved { get; set; }
        public System.DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public long OverTimeRequestId { get; set; }
        public int StepNumber { get; set; }
        public int UserId { get; set; }
        public virtual WF_OverTimeRequest WF_OverTimeRequest { get; set; }
        public int OldUserCode { get; set; }
        /// <summary>
        /// This row's own key is an int, while the request key is a long.
        /// </summary>
        public int OverTimeRequestSignatureId { get; set; }
        public string SignatureCommentInverse { get; set; }
        /// <summary>
        /// Turn is a required int here, so it defaults to 0 when not set.
        /// </summary>
        public int Turn { get; set; }
        public Nullable<System.DateTime> SignatureDate { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public Nullable<int> UserTypeCode { get; set; }
    }
}
