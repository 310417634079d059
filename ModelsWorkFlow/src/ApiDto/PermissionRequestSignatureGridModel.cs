/*
 * A grid row for one permission request signature. Every value field is nullable, and the request
 * id is a long while the signature id is an int.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class PermissionRequestSignatureGridModel
    {
        public int? Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public int? Turn { get; set; }
        public int? UserId { get; set; }
        public int? PermissionRequestSignatureId { get; set; }
        public long? PermissionRequestId { get; set; }
        public int? StepNumber { get; set; }
    }
}
