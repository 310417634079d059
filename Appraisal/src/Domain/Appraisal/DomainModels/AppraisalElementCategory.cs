namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// Places an appraisal element in an appraisal category, in sort order.
    /// </summary>
    public class AppraisalElementCategory
    {
        public int AppraisalElementCategoryCode { get; set; }
        public int SortNumber { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public double? ElementWeight { get; set; }

        public virtual AppraisalCategory AppraisalCategory { get; set; }
        public virtual AppraisalElement AppraisalElement { get; set; }
    }
}
