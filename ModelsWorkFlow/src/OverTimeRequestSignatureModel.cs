/*
 * Holds one signature step of an overtime request, linked by OverTimeRequestId, with the signer,
 * turn, approval byte, comment, dates and file name. It implements IAuditModel.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestSignatureModel : IAuditModel
    {
        public int OverTimeRequestSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public int StepNumber { get; set; }
        public string RequestFileName { get; set; }
        public int EmployeeCode { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public int UserId { get; set; }
        public byte Approved { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int Turn { get; set; }
        /// <summary>
        /// UserTypeCode is nullable here, while OverTimeSymphonyRequestSignatureModel holds it as a
        /// plain int.
        /// </summary>
        public int? UserTypeCode { get; set; }
    }
}
