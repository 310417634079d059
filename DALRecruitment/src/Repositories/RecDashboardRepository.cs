/*
 * Stores the recruitment context for the dashboard repository; it defines no queries.
 */
namespace DAL.Recruitment.Repositories
{
    public class RecDashboardRepository : IRecDashboardRepository
    {
        private readonly RecruitmentEntities _context;

        public RecDashboardRepository(RecruitmentEntities context)
        {
            _context = context;
        }
    }
}
