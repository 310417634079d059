namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    /// <summary>
    /// A question template asked in an appraisal setting detail.
    /// </summary>
    public class AppraisalSettingDetailQuestionModel
    {
        public int? AppraisalSettingDetailQuestionCode { get; set; }
        public int AppraisalSettingDetailCode { get; set; }
        public int? QuestionTemplateCode { get; set; }
        public int? QuestionTypeCode { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
    }
}
