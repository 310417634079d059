/*
 * Records one step of the final approval for an overtime request, linked by OverTimeRequestId. It
 * holds the signer, step, turn, approval value and comment, plus the actual minutes as a total and
 * split into morning and evening.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeRequestFinalSignature
    {
        public int Approved { get; set; }
        /// <summary>
        /// This key is a long, like OverTimeRequestId.
        /// </summary>
        public long OverTimeRequestFinalSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public int StepNumber { get; set; }
        public Nullable<int> Turn { get; set; }
        public int UserId { get; set; }
        public virtual WF_OverTimeRequest WF_OverTimeRequest { get; set; }
        public virtual WF_RequestStatus WF_RequestStatus { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public string SignatureComment { get; set; }
        public System.DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int OldUserCode { get; set; }
        /// <summary>
        /// The three actual-minute values are stored independently as nullable doubles.
        /// </summary>
        public Nullable<double> ActualMinutes { get; set; }
        public Nullable<double> ActualMinutesEvening { get; set; }
        public Nullable<double> ActualMinutesMorning { get; set; }
        public Nullable<System.DateTime> SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
    }
}
