/*
 * Search criteria for applying stages: a user code as text, paging, and optional applicant and
 * published job codes.
 */
using DALTATOArchitectureBase.Paging;

namespace Models.Recruitment
{
    public class CandidateApplyingStagesSearch
    {
        public string StrUserCode { get; set; }

        public PagingRequest PagingRequest { get; set; }

        public int? SrchForeignerUserCode { get; set; }

        public int? SrchRecruitJobCode { get; set; }
    }
}
