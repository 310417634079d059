/*
 * A committee with its type code and type object, its budget, its total work hours, and its
 * council and committee titles.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCommitteeModel
    {
        public int? CommitteeTypeCode { get; set; }
        /// <summary>
        /// This is a separate object from CommitteeTypeCode, and neither one updates the other.
        /// </summary>
        public AcademicCommitteeTypeModel CommitteeTypeCodeNavigation { get; set; }
        public decimal? BudgetAmount { get; set; }
        public decimal? TotalWorkHoursDuration { get; set; }
        public string CouncilTitle { get; set; }
        public string Title { get; set; }
    }
}
