namespace Models.Recruitment
{
    /// <summary>
    /// A question template of a kind (QuestionTypeCode, see QuestionTypes), for a system menu;
    /// the kinds with their own answers derive from it.
    /// </summary>
    public class QuestionTemplateModel
    {
        public int? QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        public int? SystemMenuCode { get; set; }
        public bool IsMandatoryQuestion { get; set; }
        public decimal? QuestionGrade { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
        public string QuestionTypeName { get; set; }
    }
}
