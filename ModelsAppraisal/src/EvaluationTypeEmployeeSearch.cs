/*
 * Search criteria for employee evaluations, adding nullable filters and an isFromFinal flag to the
 * base QuickSearchModel.
 */
using Models.Base;

namespace Models.Appraisal
{
    public class EvaluationTypeEmployeeSearch : QuickSearchModel
    {
        public int? Id { get; set; }
        public int? EvaluationTypeCode { get; set; }
        public int? EvaluationPeriodCode { get; set; }
        public int? EmployeeId { get; set; }
        public bool isFromFinal { get; set; }
        public int? UserCode { get; set; }
    }
}
