/*
 * Carries one finger print request with its employee, type, date and time, track, state flags and
 * list of signatures, and implements IAuditModel.
 */
using Models.Base;
using System;
using System.Collections.Generic;
using Models.Common;

namespace Models.WorkFlow
{
    public class FingerPrintRequestModel : IAuditModel
    {
        public string AddDateHijri { get; set; }
        public long? CancelRequestNumber { get; set; }
        public bool CantEdit { get; set; }
        public bool Closed { get; set; }
        public byte DepartmentApproval { get; set; }
        public int EmployeeId { get; set; }
        public string FileName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public string EmployeeName { get; set; }
        public string FingerPrintTypeName { get; set; }
        /// <summary>
        /// FingerPrintRequestSignatureId and SignatureApprove describe one signature on their own,
        /// apart from the FingerPrintRequestSignatures list.
        /// </summary>
        public int FingerPrintRequestSignatureId { get; set; }
        public byte SignatureApprove { get; set; }
        /// <summary>
        /// Nullable, so a request can be held without an id.
        /// </summary>
        public long? FingerPrintRequestId { get; set; }
        public List<FingerPrintRequestSignatureModel> FingerPrintRequestSignatures { get; set; }
        public int? FingerPrintTypeCode { get; set; }
        public int MainType { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public int RequesStatus { get; set; }
        /// <summary>
        /// Unlike in the grid model, RequestDate and RequestTime are not nullable here. An unset
        /// value therefore reads as DateTime.MinValue and TimeSpan.Zero.
        /// </summary>
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public TimeSpan RequestTime { get; set; }
        public string RequestTimeFormatted { get; set; }
        public int TrackCode { get; set; }
        public string TrackName { get; set; }
    }
}
