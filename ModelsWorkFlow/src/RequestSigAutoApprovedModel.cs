using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    /// <summary>
    /// A request signature that the auto-approval job signed: the pending signature it took (request, type, step,
    /// user, last signature date) and what it wrote on it (date, time, comment).
    /// </summary>
    public class RequestSigAutoApprovedModel
    {
        public long? RequestId { get; set; }
        public int? RequestTypeId { get; set; }
        public long? SignatureId { get; set; }
        public int? StepNumber { get; set; }
        public int? UserId { get; set; }
        public DateTime? LastSignatureDate { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureComment { get; set; }
    }
}
