/*
 * Search criteria for candidates of an undeclared position: the position code, the applicant and
 * published job codes, and paging.
 */
using DALTATOArchitectureBase.Paging;

namespace Models.Recruitment
{
    public class CandidatesUndeclaredPositionSearch
    {
        public string PositionCode { get; set; }

        public int RecruitEmployeeCode { get; set; }

        public int RecruitJobCode { get; set; }

        public PagingRequest PagingRequest { get; set; }
    }
}
