/*
 * Holds one overtime signature grid row in which every member is nullable, unlike the matching
 * numeric members of OverTimeRequestSignatureModel. A copy between the two therefore needs a value
 * for each null.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestSignatureGridDto
    {
        public int? Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public int? UserId { get; set; }
        public int? Turn { get; set; }
        public int? OverTimeRequestSignatureId { get; set; }
        public long? OverTimeRequestId { get; set; }
        public string RequestFileName { get; set; }
        public int? EmployeeCode { get; set; }
        public int? StepNumber { get; set; }
    }
}
