using DALTATOArchitectureBase.Paging;

namespace Models.Recruitment
{
    public class RecruitJobCandidatesSearch
    {
        public int? SrchForeignerUserCode { get; set; }

        public int? SrchRecruitJobCode { get; set; }

        public PagingRequest PagingRequest { get; set; }

        /// <summary>
        /// The code of the user who reads the candidates (as text).
        /// </summary>
        public string StrUserCode { get; set; }
    }
}
