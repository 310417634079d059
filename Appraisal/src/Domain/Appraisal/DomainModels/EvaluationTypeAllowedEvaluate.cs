/*
 * Lists an employee who may evaluate within an appraisal category under an evaluation type,
 * flagging whether that employee acts as supervisor.
 */
namespace Domain.Appraisal.DomainModels
{
    public class EvaluationTypeAllowedEvaluate
    {
        public int EvaluationTypeAllowedEvaluateCode { get; set; }
         public int EvaluationTypeCode { get; set; }
         public int EmployeeCode { get; set; }
         public int AppraisalCategoryCode { get; set; }
         public bool IsSupervisor { get; set; }

        public virtual EvaluationType EvaluationType { get; set; }


    }
}
