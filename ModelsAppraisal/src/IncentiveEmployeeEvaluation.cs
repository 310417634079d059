/*
 * A plain carrier for six integer codes, with no attributes, interface or behavior.
 */
namespace Models.Appraisal
{

    public class IncentiveEmployeeEvaluation
    {
        public int EmployeeCode { get; set; }
        public int EvaluatedByEmpCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public int CategoryTypeCode { get; set; }
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int EmployeeEvaluationCode { get; set; }
    }
}
