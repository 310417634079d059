using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// A question a published job asks its applicants; a killer question must be answered right.
    /// </summary>
    public class RecruitJobQuestionModel : IAuditModel
    {
        public int? RecruitJobQuestionCode { get; set; }

        public int RecruitJobCode { get; set; }

        public int QuestionTemplateCode { get; set; }

        public string QuestionName { get; set; }

        public int QuestionTypeCode { get; set; }

        public bool IsMandatoryQuestion { get; set; }

        public bool IsKillerQuestion { get; set; }

        public decimal? Grade { get; set; }

        /// <summary>
        /// The grade under the name the question screens use (Grade).
        /// </summary>
        public decimal? QuestionGrade { get => Grade; set => Grade = value; }

        public int? OrderNo { get; set; }
    }
}
