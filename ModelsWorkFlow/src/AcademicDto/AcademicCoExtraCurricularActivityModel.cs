/*
 * A co-extracurricular activity for a year and semester, with its location, logistic, budget,
 * student count, contact hours and list of outcomes.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCoExtraCurricularActivityModel
    {
        public int? Year { get; set; }
        public int? CoExtraCurricularLocationCode { get; set; }
        public int? LogisticCode { get; set; }
        /// <summary>
        /// LogisticCodeNavigation is an object separate from LogisticCode, so setting one does not
        /// update the other.
        /// </summary>
        public AcademicLogisticModel LogisticCodeNavigation { get; set; }
        public int? SemesterCode { get; set; }
        public AcademicSemesterModel SemesterCodeNavigation { get; set; }
        public decimal? DirectBudget { get; set; }
        public int? StudentsCount { get; set; }
        public decimal? TotalContactHours { get; set; }
        /// <summary>
        /// This list has no initializer, so it is null until set. Each item carries its own
        /// CoExtraCurricularActivityCode.
        /// </summary>
        public List<AcademicCoExtraCurricularActivitiesOutComeTypeModel> CoExtraCurricularActivitiesOutComeTypes { get; set; }
    }
}
