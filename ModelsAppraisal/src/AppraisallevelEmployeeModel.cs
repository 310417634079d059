/*
 * Carries one appraisal level's settings together with the employees placed in it, and exposes a
 * head count computed from that employee list.
 */
using System.Collections.Generic;

namespace Models.Appraisal
{
    public class AppraisallevelEmployeeModel
    {
        public System.Nullable<int> AppraisallevelCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string Symbol { get; set; }
        public string Color { get; set; }
        public double MinValuePercentage { get; set; }
        public double MaxValuePercentage { get; set; }
        public double MaxEmployeePercentage { get; set; }
        public int MaxEmployeeCount { get; set; }
        public bool HandleDifferenceRound { get; set; }
        /// <summary>
        /// May be null, and the count below allows for that.
        /// </summary>
        public List<EmployeeCurveModel> Employee { get; set; }
        /// <summary>
        /// Recomputed on every read from the Employee list. A null list gives 0, so the value is
        /// never null despite the int? type; a list holding 3 employees gives 3.
        /// </summary>
        public int? EmployeeCount { get { return Employee != null ? Employee.Count : 0; } }
    }
}
