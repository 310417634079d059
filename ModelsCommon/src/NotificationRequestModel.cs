/*
 * Identifies a request signature step for notification: request and signature ids are longs, plus
 * the request type, step, user and an optional last signature date.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class NotificationRequestModel
    {
        public DateTime? LastSignatureDate { get; set; }
        public long RequestId { get; set; }
        public int RequestTypeId { get; set; }
        public long SignatureId { get; set; }
        public int StepNumber { get; set; }
        public int UserId { get; set; }
    }
}
