using System;

namespace Models.Recruitment
{
    /// <summary>
    /// A question answered with a date; the answer is right when it lies in FromDate..ToDate.
    /// </summary>
    public class DateRangeQuestionTemplateModel
    {
        public int? QuestionTemplateCode { get; set; }

        public int QuestionTypeCode { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
