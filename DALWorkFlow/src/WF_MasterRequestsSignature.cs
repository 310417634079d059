/*
 * Records one approval step of a master request. It holds the signer (UserCode, UserTypeCode), the
 * StepNumber and Turn, the Approved value, and the comment, date and time of signing, plus
 * ChangeDate, ChangedBy and OldUserCode.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MasterRequestsSignature
    {
        /// <summary>
        /// Approved is an int, not a bool, so it can hold more than two values.
        /// </summary>
        public int Approved { get; set; }
        public int MasterRequestCode { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public int StepNumber { get; set; }
        public int UserCode { get; set; }
        public int UserTypeCode { get; set; }
        public virtual WF_MasterRequests WF_MasterRequests { get; set; }
        public Nullable<int> Turn { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public System.DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int OldUserCode { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// SignatureDate may be null, but ChangeDate must always have a value.
        /// </summary>
        public Nullable<System.DateTime> SignatureDate { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
    }
}
