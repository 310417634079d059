using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// An applicant's answer to one question of a published job, with whether it is right and the
    /// grade it earned.
    /// </summary>
    public class JobQuestionAnswerModel : IAuditModel
    {
        public int? JobQuestionAnswerCode { get; set; }

        public int ForeignerUserCode { get; set; }

        public int RecruitJobCode { get; set; }

        public int QuestionTemplateCode { get; set; }

        public int QuestionTypeCode { get; set; }

        public string QuestionAnswer { get; set; }

        public bool? IsTrue { get; set; }

        public decimal? AnswerGrade { get; set; }
    }
}
