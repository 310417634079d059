/*
 * Records one approval step on an event overtime request, matched by the int OverTimeRequestId. It
 * holds the signer, user type, step, turn, approval value, signing date, time and comment, and the
 * change fields.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeSymphonyRequestSignature
    {
        /// <summary>
        /// ChangeDate is nullable here, unlike in WF_OverTimeRequestSignature.
        /// </summary>
        public Nullable<System.DateTime> ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int UserId { get; set; }
        public int OldUserCode { get; set; }
        public int OverTimeRequestSignatureId { get; set; }
        public int Approved { get; set; }
        public int OverTimeRequestId { get; set; }
        public int Turn { get; set; }
        public int StepNumber { get; set; }
        public int UserTypeCode { get; set; }
        public Nullable<System.DateTime> SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
    }
}
