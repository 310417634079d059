namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// Links an appraisal category to one of its category types.
    /// </summary>
    public class AppraisalCategoryType
    {
        public int AppraisalCategoryTypeCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public short CategoryTypeCode { get; set; }

        public virtual AppraisalCategory AppraisalCategory { get; set; }
        public virtual CategoryType CategoryType { get; set; }
    }
}
