/*
 * A casual request signature as a grid row: the fields of ApiCasualRequestSignatureModel with
 * every number nullable, so a missing value shows as null rather than zero.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class CasualRequestSignatureGridModel
    {
        public int? Approved { get; set; }
        public int? StepNumber { get; set; }
        public int? CasualRequestSignatureCode { get; set; }
        public int? CasualRequestCode { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int? UserCode { get; set; }
        public int? RequestTypeCode { get; set; }
    }
}
