namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A section an appraisal element applies to.
    /// </summary>
    public class AppraisalElementSection
    {
        public int AppraisalElementSectionCode { get; set; }
        public string SectionCode { get; set; }
        public bool ForAllPosition { get; set; }
        public int AppraisalElementCode { get; set; }

        public virtual AppraisalElement AppraisalElement { get; set; }
    }
}
