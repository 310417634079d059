/*
 * Carries a step number and three flags for signing a new hire request. None of them is nullable,
 * so an unset instance holds 0 and false.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class NewHireRequestCustDetailForSignModel
    {
        public int StepNumber { get; set; }
        public bool TrackIsOrdered { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
    }
}
