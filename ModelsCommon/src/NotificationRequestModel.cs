using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class NotificationRequestModel
    {
        public DateTime? LastSignatureDate { get; set; }
        public string RequestId { get; set; }
        public int RequestTypeId { get; set; }
        public int SignatureId { get; set; }
        public int StepNumber { get; set; }
        public int UserId { get; set; }
    }
}
