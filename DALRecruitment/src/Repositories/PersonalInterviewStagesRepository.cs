/*
 * Holds the shared recruitment context for the personal-interview-stage repository; no queries or
 * writes are defined here.
 */
using BLL.Recruitment.Repositories;

namespace DAL.Recruitment.Repositories
{
    public class PersonalInterviewStagesRepository : IPersonalInterviewStagesRepository
    {
        private readonly RecruitmentEntities _context;

        public PersonalInterviewStagesRepository(RecruitmentEntities context)
        {
            _context = context;
        }
    }
}
