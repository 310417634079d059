/*
 * Describes one sponsorship by its fund status code, optional start and end dates, and project and
 * agency titles.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicSponserModel
    {
        public int? FundStatusCode { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string ProjectTitle { get; set; }
        public string AgencyTitle { get; set; }
    }
}
