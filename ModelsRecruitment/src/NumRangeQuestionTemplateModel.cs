namespace Models.Recruitment
{
    /// <summary>
    /// A question answered with a number; the answer is right when it lies in FromNumber..ToNumber.
    /// </summary>
    public class NumRangeQuestionTemplateModel : QuestionTemplateModel
    {
        public decimal? FromNumber { get; set; }

        public decimal? ToNumber { get; set; }
    }
}
