/*
 * Records one approval step on a day-of-rest compensation request. It holds the signer, step
 * number, optional turn, approval value, comment and its inverse, and the signature date and time.
 * It also records who last changed the row and an optional user type code for the step.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CompensationRequestForADayOfRestSignature
    {
        public int Approved { get; set; }
        /// <summary>
        /// Long, matching the long id of the request this step belongs to.
        /// </summary>
        public long CompensationRequestForADayOfRestId { get; set; }
        public int StepNumber { get; set; }
        public Nullable<int> Turn { get; set; }
        public int UserId { get; set; }
        public virtual WF_CompensationRequestForADayOfRest WF_CompensationRequestForADayOfRest { get; set; }
        public int CompensationRequestForADayOfRestSignatureId { get; set; }
        public System.DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int OldUserCode { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        public Nullable<System.DateTime> SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public Nullable<int> UserTypeCode { get; set; }
    }
}
