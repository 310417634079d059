/*
 * Holds the recruitment context passed to it and declares no queries of its own.
 */
namespace DAL.Recruitment.Repositories
{
    public class WorkSiteRepository : IWorkSiteRepository
    {
        private readonly RecruitmentEntities _context;

        public WorkSiteRepository(RecruitmentEntities context)
        {
            _context = context;
        }
    }
}
