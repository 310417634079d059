/*
 * Summarises pending evaluations per evaluation type and adds them up into one overall total.
 */
using System.Collections.Generic;
using System.Linq;


namespace Models.Appraisal
{
    public class EvaluationNotificationModel
    {
        public EvaluationNotificationModel()
        {
            // Creating the list here means TotalCount normally sums an empty list rather than
            // meeting null.
            EvaluationTypesList = new List<EvaluationTypeNotificationModel>();
        }
        public List<EvaluationTypeNotificationModel> EvaluationTypesList { get; set; }
        /// <summary>
        /// Recomputed on each read. Two types with counts 3 and 4 give 7, and a list set to null
        /// gives 0 because of the ?? fallback.
        /// </summary>
        public int TotalCount { get { return EvaluationTypesList?.Sum(p => p.EmployeeEvaluationCount) ?? 0; } }
    }
    public class EvaluationTypeNotificationModel
    {
        public int EvaluationTypeCode { get; set; }
        public string EvaluationTypeName { get; set; }
        public int EmployeeEvaluationCount { get; set; }
    }
}
