/*
 * Holds a grid row of a finger print request signature: its id, the request id, the step number
 * and the approval value.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class FingerPrintRequestSignatureGridModel
    {
        public int? Approved { get; set; }
        public int? FingerPrintRequestSignatureId { get; set; }
        public long? FingerPrintRequestId { get; set; }
        public int? StepNumber { get; set; }
    }
}
