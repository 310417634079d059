using BLL.Recruitment.Repositories;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobCandidatesRepository : IRecruitJobCandidatesRepository
    {
        private readonly RecruitmentEntities _context;

        public RecruitJobCandidatesRepository(RecruitmentEntities context)
        {
            _context = context;
        }
    }
}
