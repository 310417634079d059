/*
 * A research profile: a type code, counts of published journals and conferences, and a double
 * TotalImpactTactors. None of these are nullable, so all default to 0.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicResearchProfileModel
    {
        public int ResearchProfileTypeCode { get; set; }
        public int TotalNoOfPublishedJournals { get; set; }
        public int TotalNoOfPublishedConferences { get; set; }
        public double TotalImpactTactors { get; set; }
    }
}
