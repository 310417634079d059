namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A job level an appraisal element applies to, with its description for that level.
    /// </summary>
    public class AppraisalElementLevel
    {
        public int AppraisalElementLevelCode { get; set; }
        public byte LevelCode { get; set; }
        public string DescriptionAr { get; set; }
        public string DescriptionEn { get; set; }
        public int AppraisalElementCode { get; set; }

        public virtual AppraisalElement AppraisalElement { get; set; }
    }
}
