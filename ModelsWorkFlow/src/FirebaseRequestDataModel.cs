/*
 * Identifies the request and the signature a notification refers to, with the request's status and
 * type and the signature's step number.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FirebaseRequestDataModel
    {
        public long RequestId { get; set; }
        public int RequestStatus { get; set; }
        public int RequestType { get; set; }
        public long SignatureId { get; set; }
        public int StepNumber { get; set; }
    }
}
