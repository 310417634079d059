using DALTATOArchitectureBase.Paging;

namespace Models.Recruitment
{
    /// <summary>
    /// The questions of a published job, of a question kind when one is given.
    /// </summary>
    public class RecruitJobQuestionSearch
    {
        public int? QuestionTypeCode { get; set; }
        public int RecruitJobCode { get; set; }
        public PagingRequest PagingRequest { get; set; }
    }
}
