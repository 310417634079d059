/*
 * Wraps an overtime request with display strings for positions and the requesting section, a
 * nullable Budget number, and an Actual value kept as text.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class OverTimeSymphonyRequestSigDetailsCustomModel
    {
        public OverTimeRequestAddModel OverTimeEmpRequests { get; set; }
        public string PositionList { get; set; }
        public string SectionNameRequest { get; set; }
        public int? Budget { get; set; }
        public string Actual { get; set; }
    }
}
