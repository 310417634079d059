/*
 * Implements ICandidateApplyingStagesRepository over the RecruitmentEntities passed to its
 * constructor, kept in a read-only field.
 */
using BLL.Recruitment.Repositories;

namespace DAL.Recruitment.Repositories
{
    public class CandidateApplyingStagesRepository : ICandidateApplyingStagesRepository
    {
        private readonly RecruitmentEntities _context;

        public CandidateApplyingStagesRepository(RecruitmentEntities context)
        {
            _context = context;
        }
    }
}
