/*
 * Places one appraisal element under an appraisal category for an evaluation type, holding the
 * three codes and the objects each one names.
 */
namespace Domain.Appraisal.DomainModels
{
    public class EvaluationTypeCategoryElement
    {
        public int EvaluationTypeCategoryElementCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int AppraisalElementCode { get; set; }

        public virtual EvaluationType EvaluationType { get; set; }
        public virtual AppraisalCategory AppraisalCategory { get; set; }
        public virtual AppraisalElement AppraisalElement { get; set; }
    }
}
