/*
 * Links one element and its category to an EvaluationTypeElementCategory through three keys, each
 * with a matching navigation property.
 */
namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// One element set in an evaluation period.
    /// </summary>
    public class EvaluationTypeElementCategoryDetail
    {
        public int EvaluationTypeElementCategoryDetailCode { get; set; }
        public int EvaluationTypeElementCategoryCode { get; set; }
        /// <summary>
        /// Element and category sit side by side, and nothing in this class stops the same pair
        /// from appearing twice under one parent.
        /// </summary>
        public int AppraisalElementCode { get; set; }
        public int AppraisalCategoryCode { get; set; }

        public virtual EvaluationTypeElementCategory EvaluationTypeElementCategory { get; set; }
        public virtual AppraisalElement AppraisalElement { get; set; }
        public virtual AppraisalCategory AppraisalCategory { get; set; }
    }
}
