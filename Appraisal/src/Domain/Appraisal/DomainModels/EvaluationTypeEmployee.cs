/*
 * Names one employee covered by an evaluation type, together with that employee's department,
 * section and division codes as text.
 */
namespace Domain.Appraisal.DomainModels
{
    public class EvaluationTypeEmployee
    {
        public int EvaluationTypeEmployeeCode { get; set; }

        public int EmployeeCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public string DivisionCode { get; set; }

        public virtual EvaluationType EvaluationType { get; set; }


    }
}
