using System;

namespace Models.Recruitment
{
    /// <summary>
    /// A question answered with a date; the answer is right when it lies in FromDate..ToDate.
    /// </summary>
    public class DateRangeQuestionTemplateModel : QuestionTemplateModel
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public int? QuestionKind { get; set; }
    }
}
