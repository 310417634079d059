/*
 * Holds the hire candidate details of a master request: a position code stored as text, a job
 * application code and a user code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_HireCandidateRequest
    {
        public int MasterRequestCode { get; set; }
        public string PositionCode { get; set; }
        public int ApplyForJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
    }
}
