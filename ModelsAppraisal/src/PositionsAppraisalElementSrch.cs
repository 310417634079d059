/*
 * A search-criteria holder for appraisal elements, made of plain settable properties with no
 * validation or defaults beyond the type defaults.
 */
using System.Collections.Generic;

namespace Models.Appraisal
{
    public class PositionsAppraisalElementSrch
    {
        public int ElementTypeCode { get; set; }
        public string DepartmentCode { get; set; }
        public string PositionCode { get; set; }
        public string SectionCode { get; set; }
        /// <summary>
        /// Category codes can be held as a single string or as a list; nothing here keeps the two
        /// in step.
        /// </summary>
        public string AppraisalCategoryCodes { get; set; }
        public List<int> appraisalCategoryCodesList { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>
        /// EmployeeId defaults to 0 when not set, while EmployeeIdNull stays null.
        /// </summary>
        public int? EmployeeIdNull { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public string DivisionCode { get; set; }
        public bool IsClosed { get; set; }
    }
}
