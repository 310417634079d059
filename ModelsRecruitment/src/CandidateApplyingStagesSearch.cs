using DALTATOArchitectureBase.Paging;

namespace Models.Recruitment
{
    public class CandidateApplyingStagesSearch
    {
        public string StrUserCode { get; set; }

        public PagingRequest PagingRequest { get; set; }
    }
}
