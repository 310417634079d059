using DALTATOArchitectureBase.Paging;

namespace Models.Recruitment
{
    public class RecruitJobCandidatesSearch
    {
        public int? SrchForeignerUserCode { get; set; }

        public int? SrchRecruitJobCode { get; set; }

        public PagingRequest PagingRequest { get; set; }
    }
}
