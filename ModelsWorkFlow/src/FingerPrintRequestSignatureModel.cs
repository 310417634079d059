/*
 * Records one signer's action on a finger print request: who signed, at which step and turn, the
 * decision byte, the comment, and the date and time. Implements IAuditModel.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerPrintRequestSignatureModel : IAuditModel
    {
        public byte Approved { get; set; }
        public long FingerPrintRequestId { get; set; }
        public int FingerPrintRequestSignatureId { get; set; }
        public string SignatureComment { get; set; }
        public DateTime SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        /// <summary>
        /// SignatureTime is a string, while SignatureDate is a DateTime.
        /// </summary>
        public string SignatureTime { get; set; }
        public int StepNumber { get; set; }
        public int Turn { get; set; }
        public int UserId { get; set; }
        public int UserTypeCode { get; set; }
    }
}
